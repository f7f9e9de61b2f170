-- The game's local database as SQL text: schema and a few plain rows per table.
--
-- This text is the database asset itself: packed as the TextAsset "_db" of the asset bundle "db",
-- its bytes are this UTF-8 text, and SimpleSQLManager (stubs/Plugins/SimpleSQL), seeing bytes that
-- do not start with the SQLite header, builds its working database file under
-- Application.persistentDataPath by running this text (an SQLite file would be copied as it is).
-- To get a file by hand: sqlite3 game.db < Assets/Bundles/db/_db.sql
--
-- Tables are the ones the game reads (src/DBHandle.cs builds "SELECT * FROM <table> db WHERE ..."),
-- with the columns its row classes (src/Base_*.cs) and its SQL use. Names are matched without case.
-- Copies 1001..1009 are the chapters (1009: the dragon), 10001..10010 the endless sections.
-- Property texts are JSON objects over the keys heroAtkAdd, heroCrit, heroCritDamage,
-- towerAtkSpeedAdd, towerAtkAdd, fairyAtkSpeedAdd, fairyAtkAdd, sparDownChance.

BEGIN;

-- Enemies. url is the prefab path (enemys/<id>; the prefab's name starts with the id).
-- Ids the code spawns itself: 2001, 2003, 5002; 9001 is the dragon (EnemyId.DragonBoss).
CREATE TABLE base_enemy (
  id INTEGER PRIMARY KEY,
  name TEXT,
  mass INTEGER,
  hp REAL,
  speed REAL,
  winTimes REAL,
  flagPA INTEGER,
  multiple REAL,
  gold REAL,
  littleBoss INTEGER,
  Dialogue TEXT,
  url TEXT
);
INSERT INTO base_enemy (id, name, mass, hp, speed, winTimes, flagPA, multiple, gold, littleBoss, Dialogue, url) VALUES
  (1001, '哥布林', 1, 10.0, 2.0, 15.0, 0, 1.0, 1.0, 0, '吼！,看招！', 'enemys/1001'),
  (1002, '吸血蝙蝠', 1, 10.0, 2.0, 15.0, 1, 1.0, 1.0, 0, '吼！,看招！', 'enemys/1002'),
  (1004, '哥布林首领', 5, 100.0, 1.0, 30.0, 0, 1.0, 10.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/1004'),
  (2001, '骷髅兵', 1, 20.0, 2.0, 15.0, 0, 1.0, 2.0, 0, '吼！,看招！', 'enemys/2001'),
  (2003, '骷髅法师', 1, 20.0, 2.0, 15.0, 0, 1.0, 2.0, 0, '吼！,看招！', 'enemys/2003'),
  (2004, '骷髅骑士', 5, 200.0, 1.0, 30.0, 0, 1.0, 20.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/2004'),
  (3001, '石像鬼', 1, 30.0, 2.0, 15.0, 0, 1.0, 3.0, 0, '吼！,看招！', 'enemys/3001'),
  (3003, '石巨人', 5, 300.0, 1.0, 30.0, 0, 1.0, 30.0, 0, '你们休想通过！,尝尝我的厉害！', 'enemys/3003'),
  (3004, '石像魔王', 5, 300.0, 1.0, 30.0, 0, 1.0, 30.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/3004'),
  (4001, '雪狼', 1, 40.0, 2.0, 15.0, 0, 1.0, 4.0, 0, '吼！,看招！', 'enemys/4001'),
  (4003, '冰霜巨人', 5, 400.0, 1.0, 30.0, 0, 1.0, 40.0, 0, '你们休想通过！,尝尝我的厉害！', 'enemys/4003'),
  (4004, '冰霜领主', 5, 400.0, 1.0, 30.0, 0, 1.0, 40.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/4004'),
  (5001, '火焰精灵', 1, 50.0, 2.0, 15.0, 0, 1.0, 5.0, 0, '吼！,看招！', 'enemys/5001'),
  (5002, '熔岩魔', 1, 50.0, 2.0, 15.0, 0, 1.0, 5.0, 0, '吼！,看招！', 'enemys/5002'),
  (5003, '炎魔领主', 5, 500.0, 1.0, 30.0, 0, 1.0, 50.0, 0, '你们休想通过！,尝尝我的厉害！', 'enemys/5003'),
  (5005, '熔岩巨魔', 5, 500.0, 1.0, 30.0, 0, 1.0, 50.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/5005'),
  (6001, '沼泽蜥蜴', 1, 60.0, 2.0, 15.0, 0, 1.0, 6.0, 0, '吼！,看招！', 'enemys/6001'),
  (6003, '沼泽之王', 5, 600.0, 1.0, 30.0, 0, 1.0, 60.0, 0, '你们休想通过！,尝尝我的厉害！', 'enemys/6003'),
  (6005, '沼泽魔王', 5, 600.0, 1.0, 30.0, 0, 1.0, 60.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/6005'),
  (7001, '沙虫', 1, 70.0, 2.0, 15.0, 0, 1.0, 7.0, 0, '吼！,看招！', 'enemys/7001'),
  (7003, '沙漠蝎王', 5, 700.0, 1.0, 30.0, 0, 1.0, 70.0, 0, '你们休想通过！,尝尝我的厉害！', 'enemys/7003'),
  (7005, '沙暴之王', 5, 700.0, 1.0, 30.0, 0, 1.0, 70.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/7005'),
  (8001, '石翼魔', 1, 80.0, 2.0, 15.0, 1, 1.0, 8.0, 0, '吼！,看招！', 'enemys/8001'),
  (8005, '天空领主', 5, 800.0, 1.0, 30.0, 0, 1.0, 80.0, 1, '你们休想通过！,尝尝我的厉害！', 'enemys/8005'),
  (8003, '天空守卫', 5, 800.0, 1.0, 30.0, 0, 1.0, 80.0, 0, '你们休想通过！,尝尝我的厉害！', 'enemys/8003'),
  (9001, '炎龙王', 5, 2000.0, 1.0, 60.0, 1, 1.0, 200.0, 0, '渺小的守护者！,封印终将破碎！', 'enemys/9001');

-- Waves. data: enemy rows, comma separated, each id|num|positions|chests|blood|loop|boss|stay|crash|tomb
-- (GameDataPraser.Enemy). chests: "0" or id:item_num_rate/...$select$rate, items gold, spar, Hallows
-- (a relic of the chapter). Ids: copy id * 100 + wave.
-- crash 1: the row's enemies charge (AI_Sprint); tomb 1: they hide while jumping (EnemyStealth), 2: they leave a tombstone (enemys/Mb).
CREATE TABLE base_fight (
  id INTEGER PRIMARY KEY,
  data TEXT
);
INSERT INTO base_fight (id, data) VALUES
  (100101, '1001|4|0|0|1|0|0|0|0|0,1002|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100102, '1001|3|0|0|1|0|0|0|0|0,1002|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0'),
  (100103, '1001|3|0|0|2|0|0|0|0|0,1004|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100201, '2001|4|0|0|1|0|0|0|0|0,2003|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100202, '2001|3|0|0|1|0|0|0|0|2,2003|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0'),
  (100203, '2001|3|0|0|2|0|0|0|0|0,2004|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100301, '3001|4|0|0|1|0|0|0|0|0,3001|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100302, '3001|3|0|0|1|0|0|0|0|0,3001|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0,3003|1|0|0|1|0|0|0|0|0'),
  (100303, '3001|3|0|0|2|0|0|0|0|0,3004|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100401, '4001|4|0|0|1|0|0|0|0|0,4001|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100402, '4001|3|0|0|1|0|0|0|0|0,4001|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0,4003|1|0|0|1|0|0|0|0|0'),
  (100403, '4001|3|0|0|2|0|0|0|0|0,4004|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100501, '5001|4|0|0|1|0|0|0|0|0,5002|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100502, '5001|3|0|0|1|0|0|0|0|0,5002|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0,5003|1|0|0|1|0|0|0|0|0'),
  (100503, '5001|3|0|0|2|0|0|0|0|0,5005|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100601, '6001|4|0|0|1|0|0|0|0|0,6001|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100602, '6001|3|0|0|1|0|0|0|0|1,6001|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0,6003|1|0|0|1|0|0|0|0|0'),
  (100603, '6001|3|0|0|2|0|0|0|0|0,6005|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100701, '7001|4|0|0|1|0|0|0|0|0,7001|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100702, '7001|3|0|0|1|0|0|0|1|0,7001|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0,7003|1|0|0|1|0|0|0|0|0'),
  (100703, '7001|3|0|0|2|0|0|0|0|0,7005|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100801, '8001|4|0|0|1|0|0|0|0|0,8001|2|0|1:gold_10_100$0$30|1|0|0|0|0|0'),
  (100802, '8001|3|0|0|1|0|0|0|0|0,8001|3|0|2:Hallows_1_100$0$20|1|0|0|0|0|0,8003|1|0|0|1|0|0|0|0|0'),
  (100803, '8001|3|0|0|2|0|0|0|0|0,8005|1|0|3:gold_50_50/spar_5_50$0$100|1|0|1|0|0|0'),
  (100901, '5002|4|0|1:gold_20_100$0$50|1|0|0|0|0|0'),
  (100902, '9001|1|0|3:spar_20_100$0$100|1|0|1|0|0|0');

-- Copies. EndLess 1: the chapters 1001..1009 (1009: the dragon, no relics); EndLess 2: the endless
-- sections 10001..10010 (LevelAllWave.sectionid; ten waves each, it opens a section every ten waves).
-- Wave: base_fight ids; coin value = GoldOut / goldNum; hope 0 = off; Buff (endless only): "BuffId,percent"
-- with BuffId 1..8; SceneId: the copy id (for the endless rows, MainSelectCopy.COPY_ID in endless mode is
-- the first one's).
CREATE TABLE base_copy (
  id INTEGER PRIMARY KEY,
  name TEXT,
  Wave TEXT,
  goldNum REAL,
  SceneId TEXT,
  GoldOut REAL,
  hope REAL,
  Buff TEXT,
  EndLess INTEGER
);
INSERT INTO base_copy (id, name, Wave, goldNum, SceneId, GoldOut, hope, Buff, EndLess) VALUES
  (1001, '第一章 幽暗森林', '100101,100102,100103', 20.0, '1001', 200.0, 0.0, '', 1),
  (1002, '第二章 荒芜墓地', '100201,100202,100203', 20.0, '1002', 400.0, 0.0, '', 1),
  (1003, '第三章 石像峡谷', '100301,100302,100303', 20.0, '1003', 600.0, 0.0, '', 1),
  (1004, '第四章 冰封雪原', '100401,100402,100403', 20.0, '1004', 800.0, 0.0, '', 1),
  (1005, '第五章 熔岩地窟', '100501,100502,100503', 20.0, '1005', 1000.0, 0.0, '', 1),
  (1006, '第六章 毒雾沼泽', '100601,100602,100603', 20.0, '1006', 1200.0, 0.0, '', 1),
  (1007, '第七章 黄沙荒漠', '100701,100702,100703', 20.0, '1007', 1400.0, 0.0, '', 1),
  (1008, '第八章 天空之城', '100801,100802,100803', 20.0, '1008', 1600.0, 0.0, '', 1),
  (1009, '第九章 炎龙王巢穴', '100901,100902', 20.0, '1009', 1800.0, 0.0, '', 1),
  (10001, '无尽模式 第一段', '100101,100102,100103,100201,100202,100203,100301,100302,100303,100401', 20.0, '10001', 200.0, 0.0, '1,10', 2),
  (10002, '无尽模式 第二段', '100201,100202,100203,100301,100302,100303,100401,100402,100403,100501', 20.0, '10002', 400.0, 0.0, '2,10', 2),
  (10003, '无尽模式 第三段', '100301,100302,100303,100401,100402,100403,100501,100502,100503,100601', 20.0, '10003', 600.0, 0.0, '3,10', 2),
  (10004, '无尽模式 第四段', '100401,100402,100403,100501,100502,100503,100601,100602,100603,100701', 20.0, '10004', 800.0, 0.0, '4,10', 2),
  (10005, '无尽模式 第五段', '100501,100502,100503,100601,100602,100603,100701,100702,100703,100801', 20.0, '10005', 1000.0, 0.0, '5,10', 2),
  (10006, '无尽模式 第六段', '100601,100602,100603,100701,100702,100703,100801,100802,100803,100101', 20.0, '10006', 1200.0, 0.0, '6,10', 2),
  (10007, '无尽模式 第七段', '100701,100702,100703,100801,100802,100803,100101,100102,100103,100201', 20.0, '10007', 1400.0, 0.0, '7,10', 2),
  (10008, '无尽模式 第八段', '100801,100802,100803,100101,100102,100103,100201,100202,100203,100301', 20.0, '10008', 1600.0, 0.0, '8,10', 2),
  (10009, '无尽模式 第九段', '100101,100102,100103,100201,100202,100203,100301,100302,100303,100401', 20.0, '10009', 1800.0, 0.0, '1,10', 2),
  (10010, '无尽模式 第十段', '100201,100202,100203,100301,100302,100303,100401,100402,100403,100501', 20.0, '10010', 2000.0, 0.0, '2,10', 2);

-- Relics: 8 per chapter 1..8 and 8 for the endless mode (copy 100); relicsId is the slot in
-- User_relics.relics. Ids: copy * 100 + slot + 1.
CREATE TABLE base_relics (
  id INTEGER PRIMARY KEY,
  copy INTEGER,
  relicsId INTEGER,
  name TEXT,
  property TEXT,
  urlPic TEXT
);
INSERT INTO base_relics (id, copy, relicsId, name, property, urlPic) VALUES
  (101, 1, 0, '森林力量护符', '{"heroAtkAdd":0.01}', '101'),
  (102, 1, 1, '森林锐利之眼', '{"heroCrit":0.01}', '102'),
  (103, 1, 2, '森林狂怒徽章', '{"heroCritDamage":0.01}', '103'),
  (104, 1, 3, '森林迅捷箭羽', '{"towerAtkSpeedAdd":0.01}', '104'),
  (105, 1, 4, '森林坚固箭矢', '{"towerAtkAdd":0.01}', '105'),
  (106, 1, 5, '森林灵风之羽', '{"fairyAtkSpeedAdd":0.01}', '106'),
  (107, 1, 6, '森林魔力宝石', '{"fairyAtkAdd":0.01}', '107'),
  (108, 1, 7, '森林幸运金币', '{"sparDownChance":0.01}', '108'),
  (201, 2, 0, '墓地力量护符', '{"heroAtkAdd":0.01}', '201'),
  (202, 2, 1, '墓地锐利之眼', '{"heroCrit":0.01}', '202'),
  (203, 2, 2, '墓地狂怒徽章', '{"heroCritDamage":0.01}', '203'),
  (204, 2, 3, '墓地迅捷箭羽', '{"towerAtkSpeedAdd":0.01}', '204'),
  (205, 2, 4, '墓地坚固箭矢', '{"towerAtkAdd":0.01}', '205'),
  (206, 2, 5, '墓地灵风之羽', '{"fairyAtkSpeedAdd":0.01}', '206'),
  (207, 2, 6, '墓地魔力宝石', '{"fairyAtkAdd":0.01}', '207'),
  (208, 2, 7, '墓地幸运金币', '{"sparDownChance":0.01}', '208'),
  (301, 3, 0, '峡谷力量护符', '{"heroAtkAdd":0.01}', '301'),
  (302, 3, 1, '峡谷锐利之眼', '{"heroCrit":0.01}', '302'),
  (303, 3, 2, '峡谷狂怒徽章', '{"heroCritDamage":0.01}', '303'),
  (304, 3, 3, '峡谷迅捷箭羽', '{"towerAtkSpeedAdd":0.01}', '304'),
  (305, 3, 4, '峡谷坚固箭矢', '{"towerAtkAdd":0.01}', '305'),
  (306, 3, 5, '峡谷灵风之羽', '{"fairyAtkSpeedAdd":0.01}', '306'),
  (307, 3, 6, '峡谷魔力宝石', '{"fairyAtkAdd":0.01}', '307'),
  (308, 3, 7, '峡谷幸运金币', '{"sparDownChance":0.01}', '308'),
  (401, 4, 0, '雪原力量护符', '{"heroAtkAdd":0.01}', '401'),
  (402, 4, 1, '雪原锐利之眼', '{"heroCrit":0.01}', '402'),
  (403, 4, 2, '雪原狂怒徽章', '{"heroCritDamage":0.01}', '403'),
  (404, 4, 3, '雪原迅捷箭羽', '{"towerAtkSpeedAdd":0.01}', '404'),
  (405, 4, 4, '雪原坚固箭矢', '{"towerAtkAdd":0.01}', '405'),
  (406, 4, 5, '雪原灵风之羽', '{"fairyAtkSpeedAdd":0.01}', '406'),
  (407, 4, 6, '雪原魔力宝石', '{"fairyAtkAdd":0.01}', '407'),
  (408, 4, 7, '雪原幸运金币', '{"sparDownChance":0.01}', '408'),
  (501, 5, 0, '熔岩力量护符', '{"heroAtkAdd":0.02}', '501'),
  (502, 5, 1, '熔岩锐利之眼', '{"heroCrit":0.02}', '502'),
  (503, 5, 2, '熔岩狂怒徽章', '{"heroCritDamage":0.02}', '503'),
  (504, 5, 3, '熔岩迅捷箭羽', '{"towerAtkSpeedAdd":0.02}', '504'),
  (505, 5, 4, '熔岩坚固箭矢', '{"towerAtkAdd":0.02}', '505'),
  (506, 5, 5, '熔岩灵风之羽', '{"fairyAtkSpeedAdd":0.02}', '506'),
  (507, 5, 6, '熔岩魔力宝石', '{"fairyAtkAdd":0.02}', '507'),
  (508, 5, 7, '熔岩幸运金币', '{"sparDownChance":0.02}', '508'),
  (601, 6, 0, '沼泽力量护符', '{"heroAtkAdd":0.02}', '601'),
  (602, 6, 1, '沼泽锐利之眼', '{"heroCrit":0.02}', '602'),
  (603, 6, 2, '沼泽狂怒徽章', '{"heroCritDamage":0.02}', '603'),
  (604, 6, 3, '沼泽迅捷箭羽', '{"towerAtkSpeedAdd":0.02}', '604'),
  (605, 6, 4, '沼泽坚固箭矢', '{"towerAtkAdd":0.02}', '605'),
  (606, 6, 5, '沼泽灵风之羽', '{"fairyAtkSpeedAdd":0.02}', '606'),
  (607, 6, 6, '沼泽魔力宝石', '{"fairyAtkAdd":0.02}', '607'),
  (608, 6, 7, '沼泽幸运金币', '{"sparDownChance":0.02}', '608'),
  (701, 7, 0, '荒漠力量护符', '{"heroAtkAdd":0.02}', '701'),
  (702, 7, 1, '荒漠锐利之眼', '{"heroCrit":0.02}', '702'),
  (703, 7, 2, '荒漠狂怒徽章', '{"heroCritDamage":0.02}', '703'),
  (704, 7, 3, '荒漠迅捷箭羽', '{"towerAtkSpeedAdd":0.02}', '704'),
  (705, 7, 4, '荒漠坚固箭矢', '{"towerAtkAdd":0.02}', '705'),
  (706, 7, 5, '荒漠灵风之羽', '{"fairyAtkSpeedAdd":0.02}', '706'),
  (707, 7, 6, '荒漠魔力宝石', '{"fairyAtkAdd":0.02}', '707'),
  (708, 7, 7, '荒漠幸运金币', '{"sparDownChance":0.02}', '708'),
  (801, 8, 0, '天空力量护符', '{"heroAtkAdd":0.02}', '801'),
  (802, 8, 1, '天空锐利之眼', '{"heroCrit":0.02}', '802'),
  (803, 8, 2, '天空狂怒徽章', '{"heroCritDamage":0.02}', '803'),
  (804, 8, 3, '天空迅捷箭羽', '{"towerAtkSpeedAdd":0.02}', '804'),
  (805, 8, 4, '天空坚固箭矢', '{"towerAtkAdd":0.02}', '805'),
  (806, 8, 5, '天空灵风之羽', '{"fairyAtkSpeedAdd":0.02}', '806'),
  (807, 8, 6, '天空魔力宝石', '{"fairyAtkAdd":0.02}', '807'),
  (808, 8, 7, '天空幸运金币', '{"sparDownChance":0.02}', '808'),
  (10001, 100, 0, '无尽力量护符', '{"heroAtkAdd":0.03}', '10001'),
  (10002, 100, 1, '无尽锐利之眼', '{"heroCrit":0.03}', '10002'),
  (10003, 100, 2, '无尽狂怒徽章', '{"heroCritDamage":0.03}', '10003'),
  (10004, 100, 3, '无尽迅捷箭羽', '{"towerAtkSpeedAdd":0.03}', '10004'),
  (10005, 100, 4, '无尽坚固箭矢', '{"towerAtkAdd":0.03}', '10005'),
  (10006, 100, 5, '无尽灵风之羽', '{"fairyAtkSpeedAdd":0.03}', '10006'),
  (10007, 100, 6, '无尽魔力宝石', '{"fairyAtkAdd":0.03}', '10007'),
  (10008, 100, 7, '无尽幸运金币', '{"sparDownChance":0.03}', '10008');

-- Pets 1001 (hero), 1002 (tower), 1003 (fairy), one row per level 1..100; p_id = iid; star 1..5
-- by 20 levels. spd: seconds per attack.
CREATE TABLE base_pet (
  id INTEGER PRIMARY KEY,
  iid INTEGER,
  p_id INTEGER,
  lv INTEGER,
  star INTEGER,
  name TEXT,
  atkW REAL,
  spd REAL,
  critChance REAL,
  critValue REAL,
  quality INTEGER,
  info TEXT,
  urlPic TEXT
);
INSERT INTO base_pet (id, iid, p_id, lv, star, name, atkW, spd, critChance, critValue, quality, info, urlPic)
WITH RECURSIVE levels(lv) AS (SELECT 1 UNION ALL SELECT lv + 1 FROM levels WHERE lv < 100),
pets(iid, name, atk, atkUp, spd, crit, critValue, urlPic) AS (VALUES
  (1001, '守护者', 10.0, 2.0, 1.0, 0.1, 1.0, 'hero'),
  (1002, '箭塔', 30.0, 3.0, 3.0, 0.0, 0.0, 'tower'),
  (1003, '蕾朵', 20.0, 2.0, 2.0, 0.0, 0.0, 'fairy'))
SELECT iid * 1000 + lv, iid, iid, lv, (lv - 1) / 20 + 1, name, atk + atkUp * (lv - 1), spd, crit, critValue, 1, '', urlPic
FROM pets, levels ORDER BY iid, lv;

-- Pet bonuses: per pet, one row for each 10 levels; the row of the reached step (10, 20, ...) is the
-- whole bonus. showType 0 shows damge, 1 speed, 2 magicNum (the fairy's magic balls).
CREATE TABLE base_pet_bonus (
  id INTEGER PRIMARY KEY,
  iid INTEGER,
  openLv INTEGER,
  name TEXT,
  showType INTEGER,
  damge REAL,
  speed REAL,
  magicNum INTEGER
);
INSERT INTO base_pet_bonus (id, iid, openLv, name, showType, damge, speed, magicNum)
WITH RECURSIVE steps(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM steps WHERE n < 10)
SELECT 1001000 + n * 10, 1001, n * 10, '攻击加成', 0, 0.05 * n, 0.0, 0 FROM steps
UNION ALL
SELECT 1002000 + n * 10, 1002, n * 10, CASE n % 2 WHEN 1 THEN '攻击加成' ELSE '攻速加成' END,
  1 - n % 2, 0.05 * ((n + 1) / 2), 0.05 * (n / 2), 0 FROM steps
UNION ALL
SELECT 1003000 + n * 10, 1003, n * 10, CASE n % 2 WHEN 1 THEN '攻击加成' ELSE '魔法球' END,
  CASE n % 2 WHEN 1 THEN 0 ELSE 2 END, 0.05 * ((n + 1) / 2), 0.0, 3 + n / 2 FROM steps;

-- The hero's skills (101..108, the ids the battle code reads). Value at level lv:
-- addPer + addPerUp * (lv - 1) up to addMax, likewise secKeep/secUp/secMax (seconds).
-- moneyType 1 gold, 2 gems; cost moneyLvUp * 1.2^(lv - 1).
CREATE TABLE base_skill (
  id INTEGER PRIMARY KEY,
  name TEXT,
  type INTEGER,
  addPer REAL,
  addPerUp REAL,
  addMax REAL,
  secKeep REAL,
  secUp REAL,
  secMax REAL,
  openLV INTEGER,
  moneyType INTEGER,
  moneyLvUp INTEGER,
  maxLv INTEGER,
  quality INTEGER,
  info TEXT,
  urlPic TEXT
);
INSERT INTO base_skill (id, name, type, addPer, addPerUp, addMax, secKeep, secUp, secMax, openLV, moneyType, moneyLvUp, maxLv, quality, info, urlPic) VALUES
  (101, '狂暴', 2, 1.5, 0.02, 2.5, 5.0, 0.1, 10.0, 1, 1, 100, 50, 1, '一段时间内提升攻击力', '101'),
  (102, '爆击', 2, 2.0, 0.05, 5.0, 0.0, 0.0, 0.0, 3, 1, 120, 50, 1, '提升暴击伤害', '102'),
  (103, '分身', 2, 0.3, 0.01, 0.8, 5.0, 0.1, 10.0, 10, 1, 150, 50, 1, '召唤分身一起战斗', '103'),
  (104, '龙卷风', 1, 1.0, 0.05, 3.5, 3.0, 0.05, 5.0, 30, 1, 200, 50, 1, '卷起龙卷风伤害敌人', '104'),
  (105, '眩晕', 1, 1.2, 0.02, 2.2, 2.0, 0.05, 4.0, 20, 1, 250, 50, 1, '击晕敌人', '105'),
  (106, '火球术', 1, 2.0, 0.1, 7.0, 0.0, 0.0, 0.0, 40, 1, 300, 50, 1, '发射火球伤害敌人', '106'),
  (107, '冰冻', 1, 1.0, 0.05, 3.5, 3.0, 0.05, 5.0, 50, 1, 400, 50, 1, '冰冻敌人', '107'),
  (108, '死神降临', 1, 3.0, 0.1, 8.0, 0.0, 0.0, 0.0, 60, 2, 50, 50, 1, '召唤死神收割敌人', '108');

-- Battle items bought once: 101 more gold, 102 shorter freeze, 103 auto pickup.
CREATE TABLE base_itembuy (
  id INTEGER PRIMARY KEY,
  name TEXT,
  type INTEGER,
  addPer REAL,
  openLV INTEGER,
  moneyType INTEGER,
  moneyLvUp INTEGER,
  info TEXT,
  urlPic TEXT
);
INSERT INTO base_itembuy (id, name, type, addPer, openLV, moneyType, moneyLvUp, info, urlPic) VALUES
  (101, '金币加成', 1, 0.15, 5, 2, 100, '战斗中金币增加15%', '101'),
  (102, '冰冻缩短', 2, 0.3, 10, 2, 200, '被冰冻的时间缩短', '102'),
  (103, '自动拾取', 3, 0.0, 15, 2, 300, '自动拾取掉落物品', '103');

-- Items; the currencies have fixed ids (Function2UI.SystemType2Id): 1 gold, 2 spar, 4 exp, 6 action.
CREATE TABLE base_item (
  id INTEGER PRIMARY KEY,
  name TEXT,
  quality INTEGER,
  info TEXT,
  urlPic TEXT
);
INSERT INTO base_item (id, name, quality, info, urlPic) VALUES
  (1, '金币', 1, '金币', 'gold'),
  (2, '钻石', 1, '钻石', 'spar'),
  (4, '经验', 1, '经验', 'exp'),
  (6, '体力', 1, '体力', 'action');

-- Equipment. type: 1 TYPE_SHIELD, 2 TYPE_WEAPON, 3 TYPE_CLOTHES (the hero's slots 1..3);
-- quality 1 normal, 2 gold; star 1..5; showType: the folder player_part/<showType>/;
-- property: the stats an item of it gets (keys of Func.propertyStr).
CREATE TABLE base_equip (
  id INTEGER PRIMARY KEY,
  name TEXT,
  type INTEGER,
  quality INTEGER,
  star INTEGER,
  showType TEXT,
  urlPic TEXT,
  info TEXT,
  property TEXT
);
INSERT INTO base_equip (id, name, type, quality, star, showType, urlPic, info, property) VALUES
  (1101, '青铜盾', 1, 1, 1, '1', '1101', '', '{"towerAtkAdd":0.02}'),
  (1102, '青铜剑', 2, 1, 1, '1', '1102', '', '{"heroAtkAdd":0.02}'),
  (1103, '青铜甲', 3, 1, 1, '1', '1103', '', '{"heroCrit":0.02}'),
  (1201, '白银盾', 1, 1, 3, '2', '1201', '', '{"towerAtkAdd":0.04}'),
  (1202, '白银剑', 2, 1, 3, '2', '1202', '', '{"heroAtkAdd":0.04}'),
  (1203, '白银甲', 3, 1, 3, '2', '1203', '', '{"heroCrit":0.04}'),
  (1301, '黄金盾', 1, 2, 5, '3', '1301', '', '{"towerAtkAdd":0.08}'),
  (1302, '黄金剑', 2, 2, 5, '3', '1302', '', '{"heroAtkAdd":0.08}'),
  (1303, '黄金甲', 3, 2, 5, '3', '1303', '', '{"heroCrit":0.08}');

-- Equipment suits: eids are base_equip ids, one per type.
CREATE TABLE base_equipSuit (
  id INTEGER PRIMARY KEY,
  name TEXT,
  eids TEXT,
  property TEXT
);
INSERT INTO base_equipSuit (id, name, eids, property) VALUES
  (1, '青铜套装', '1101,1102,1103', '{"heroAtkAdd":0.05}'),
  (2, '白银套装', '1201,1202,1203', '{"heroAtkAdd":0.1}'),
  (3, '黄金套装', '1301,1302,1303', '{"heroAtkAdd":0.2,"heroCrit":0.05}');

-- Achievements: chains of 5 levels; id = type * 100 + lv. name has one '#' for the goal;
-- prizes "spar:N".
CREATE TABLE base_achieve (
  id INTEGER PRIMARY KEY,
  lv INTEGER,
  type INTEGER,
  name TEXT,
  prizes TEXT,
  goal INTEGER,
  url_pic TEXT
);
INSERT INTO base_achieve (id, lv, type, name, prizes, goal, url_pic) VALUES
  (101, 1, 1, '累计获得#金币', 'spar:10', 1000, '1'),
  (102, 2, 1, '累计获得#金币', 'spar:20', 5000, '1'),
  (103, 3, 1, '累计获得#金币', 'spar:30', 20000, '1'),
  (104, 4, 1, '累计获得#金币', 'spar:40', 100000, '1'),
  (105, 5, 1, '累计获得#金币', 'spar:50', 500000, '1'),
  (201, 1, 2, '击败炎龙王#次', 'spar:10', 1, '2'),
  (202, 2, 2, '击败炎龙王#次', 'spar:20', 5, '2'),
  (203, 3, 2, '击败炎龙王#次', 'spar:30', 10, '2'),
  (204, 4, 2, '击败炎龙王#次', 'spar:40', 20, '2'),
  (205, 5, 2, '击败炎龙王#次', 'spar:50', 50, '2'),
  (301, 1, 3, '击败#个怪物', 'spar:10', 100, '3'),
  (302, 2, 3, '击败#个怪物', 'spar:20', 500, '3'),
  (303, 3, 3, '击败#个怪物', 'spar:30', 2000, '3'),
  (304, 4, 3, '击败#个怪物', 'spar:40', 10000, '3'),
  (305, 5, 3, '击败#个怪物', 'spar:50', 50000, '3');

-- Real-money products. fpid: the store's product id. showPos 0: in the gem shop; 1: the gold
-- suit offer (PanelBuyEquip.ShowPanel(2)); 2: the unlimited stamina pass (base_cost_get 4).
-- type 2: a pack bought once (first purchase, DataPort.gift). picid "money": gold+gems+stamina
-- pack (firtPrize gold:N,spar:N,action:N); "goldEquip": the gold suit (firtPrize e_<equip id>:1,...).
-- status 1 best, 2 hot. info "none": no text.
CREATE TABLE base_charge (
  id INTEGER PRIMARY KEY,
  picid TEXT,
  zoneid INTEGER,
  channelid INTEGER,
  fpid INTEGER,
  type INTEGER,
  name TEXT,
  price INTEGER,
  spar INTEGER,
  prize INTEGER,
  firtPrize TEXT,
  info TEXT,
  isShow INTEGER,
  vip INTEGER,
  status INTEGER,
  showPos INTEGER
);
INSERT INTO base_charge (id, picid, zoneid, channelid, fpid, type, name, price, spar, prize, firtPrize, info, isShow, vip, status, showPos) VALUES
  (1, 'spar1', 0, 0, 1001, 1, '60钻石', 6, 60, 0, '', 'none', 1, 0, 0, 0),
  (2, 'goldEquip', 0, 0, 1002, 2, '黄金套装', 30, 0, 0, 'e_1301:1,e_1302:1,e_1303:1', '黄金套装\n首次购买', 1, 0, 0, 1),
  (3, 'money', 0, 0, 1003, 2, '超值礼包', 12, 120, 0, 'gold:10000,spar:120,action:30', '金币10000\n钻石120\n体力30', 1, 0, 2, 0),
  (4, 'spar2', 0, 0, 1004, 1, '300钻石', 30, 300, 30, '', '额外赠送30钻石', 1, 0, 1, 0),
  (5, 'spar3', 0, 0, 1005, 1, '680钻石', 68, 680, 100, '', '额外赠送100钻石', 1, 0, 0, 0),
  (6, 'actionDay', 0, 0, 1006, 1, '无限体力', 18, 0, 0, '', '30天内体力无限', 1, 0, 0, 2);

-- Stamina (type 1) and gold (type 2) shop rows. isVideo 0: bought with gems (cost), 1: for watching
-- an ad, 2: the real-money pass (base_charge chargeId). get: stamina given, or for gold one amount
-- per chapter owned (index: chapters owned - 1); num: the stamina given, 0 where get is per chapter.
-- status 1 best, 2 hot.
CREATE TABLE base_cost_get (
  id INTEGER PRIMARY KEY,
  type INTEGER,
  num INTEGER,
  cost INTEGER,
  get TEXT,
  isVideo INTEGER,
  urlPic TEXT,
  status INTEGER,
  name TEXT,
  info TEXT,
  chargeId INTEGER
);
INSERT INTO base_cost_get (id, type, num, cost, get, isVideo, urlPic, status, name, info, chargeId) VALUES
  (1, 1, 5, 0, '5', 1, 'action1', 0, '观看视频', '', 0),
  (2, 1, 20, 20, '20', 0, 'action2', 0, '一瓶体力', '立即获得', 0),
  (3, 1, 60, 50, '60', 0, 'action3', 1, '一箱体力', '立即获得', 0),
  (4, 1, 0, 0, '0', 2, 'actionDay', 2, '无限体力', '', 6),
  (5, 2, 0, 0, '500,1000,1500,2000,3000,4000,5000,6000,8000', 1, 'gold1', 0, '观看视频', '', 0),
  (6, 2, 0, 20, '2000,4000,6000,8000,12000,16000,20000,24000,32000', 0, 'gold2', 0, '一袋金币', '少量金币', 0),
  (7, 2, 0, 100, '11000,22000,33000,44000,66000,88000,110000,132000,176000', 0, 'gold3', 1, '一箱金币', '大量金币', 0);

-- The SimpleSQL demo tables read by src/SimpleTable.cs.
CREATE TABLE WeaponType (
  WeaponTypeID INTEGER PRIMARY KEY,
  Description TEXT
);
INSERT INTO WeaponType (WeaponTypeID, Description) VALUES
  (1, '近战'),
  (2, '远程'),
  (3, '魔法');

CREATE TABLE Weapon (
  WeaponID INTEGER PRIMARY KEY,
  WeaponName TEXT,
  Damage REAL,
  Cost REAL,
  Weight REAL,
  WeaponTypeID INTEGER
);
INSERT INTO Weapon (WeaponID, WeaponName, Damage, Cost, Weight, WeaponTypeID) VALUES
  (1, '短剑', 5.0, 10.0, 2.0, 1),
  (2, '长剑', 8.0, 25.0, 4.0, 1),
  (3, '战斧', 12.0, 40.0, 8.0, 1),
  (4, '长弓', 7.0, 30.0, 3.0, 2),
  (5, '法杖', 10.0, 50.0, 3.0, 3);

COMMIT;
