// Stand-in for the third-party skinned pop-up CustomUIControls.TaskbarNotifier: no registry serves it.
// A borderless top-most window painted with a background bitmap, with a title and a content text, that
// rises at the bottom right of the screen, stays, and goes down again. Show may be called from any thread.

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CustomUIControls
{
    public class TaskbarNotifier : Form
    {
        private enum State { Appearing, Staying, Disappearing }

        private readonly Timer timer = new Timer();
        private Bitmap background;
        private Bitmap closeBitmap;
        private Point closeLocation;
        private string title = "";
        private string content = "";
        private State state;
        private DateTime since;
        private int timeToShow, timeToStay, timeToHide;

        public Rectangle TitleRectangle { get; set; }
        public Rectangle ContentRectangle { get; set; }
        public bool CloseClickable { get; set; }
        /// <summary>
        /// In this stub TitleClickable, ContentClickable and EnableSelectionRectangle are only
        /// stored and change nothing, whereas the library's control raises click events for its
        /// title and content and draws a selection rectangle under the mouse.
        /// </summary>
        public bool TitleClickable { get; set; }
        public bool ContentClickable { get; set; }
        public bool EnableSelectionRectangle { get; set; }
        public bool KeepVisibleOnMousOver { get; set; }
        public bool ReShowOnMouseOver { get; set; }

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            timer.Interval = 20;
            timer.Tick += Step;
            CreateHandle();     //让其他线程能把Show交给本窗口的线程
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void SetBackgroundBitmap(string path, Color transparent)
        {
            background = LoadBitmap(path);
            TransparencyKey = transparent;
            Size = background.Size;
        }

        public void SetCloseBitmap(string path, Color transparent, Point position)
        {
            closeBitmap = LoadBitmap(path);
            closeBitmap.MakeTransparent(transparent);
            closeLocation = position;
        }

        private static Bitmap LoadBitmap(string path)
        {
            using (Stream stream = File.OpenRead(path))
            using (Image image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string, int, int, int>(Show), title, content, timeToShow, timeToStay, timeToHide);
                return;
            }
            this.title = title;
            this.content = content;
            this.timeToShow = timeToShow;
            this.timeToStay = timeToStay;
            this.timeToHide = timeToHide;
            Begin(State.Appearing);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom);
            Show();
            Invalidate();
            timer.Start();
        }

        private void Begin(State next)
        {
            state = next;
            since = DateTime.Now;
        }

        private void Step(object sender, EventArgs e)
        {
            double elapsed = (DateTime.Now - since).TotalMilliseconds;
            bool mouseOver = Bounds.Contains(Control.MousePosition);
            int bottom = Screen.PrimaryScreen.WorkingArea.Bottom;
            if (state == State.Appearing)
            {
                Top = bottom - (int)(Height * Math.Min(1, elapsed / Math.Max(1, timeToShow)));
                if (elapsed >= timeToShow)
                    Begin(State.Staying);
            }
            else if (state == State.Staying)
            {
                if (elapsed >= timeToStay && !(KeepVisibleOnMousOver && mouseOver))
                    Begin(State.Disappearing);
            }
            else if (ReShowOnMouseOver && mouseOver)
            {
                Top = bottom - Height;
                Begin(State.Staying);
            }
            else
            {
                Top = bottom - Height + (int)(Height * Math.Min(1, elapsed / Math.Max(1, timeToHide)));
                if (elapsed >= timeToHide)
                    Dismiss();
            }
        }

        private void Dismiss()
        {
            timer.Stop();
            Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (background != null)
                e.Graphics.DrawImage(background, 0, 0, background.Width, background.Height);
            if (closeBitmap != null)
                e.Graphics.DrawImage(closeBitmap, closeLocation.X, closeLocation.Y, closeBitmap.Width, closeBitmap.Height);
            using (Font bold = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, title, bold, TitleRectangle, Color.Black, TextFormatFlags.WordBreak);
            TextRenderer.DrawText(e.Graphics, content, Font, ContentRectangle, Color.Black, TextFormatFlags.WordBreak);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (CloseClickable && closeBitmap != null && new Rectangle(closeLocation, closeBitmap.Size).Contains(e.Location))
                Dismiss();
        }
    }
}
