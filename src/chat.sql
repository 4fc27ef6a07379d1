create table if not exists chat(content text, time timestamp);
