create table Tb_Remind (ID integer primary key autoincrement, SName text, Yinvo text, YinvoTitle text, YinvoTitleUrl text, Qidian text, QidianTitle text, QidianTitleUrl text, baidu text, baiduTitle text, baiduTitleUrl text, StoryID text, baiduTitle2 text, baiduTitleUrl2 text);
create table Tb_Collection (ID integer primary key autoincrement, SName text, Url text, Date text, StoryID text);
create table Tb_ReadRecord (ID integer primary key autoincrement, SName text, Url text, Title text, TitleUrl text, Date text, StoryID text, Sort text, ListID text, Source text);
