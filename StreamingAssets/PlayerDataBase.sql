-- PlayerDataBase: schema and rows of the game's SQLite database (every value is text; scripts read rows by column index).
CREATE TABLE PlayerData (ID TEXT PRIMARY KEY, Type TEXT, Name TEXT, Hp TEXT, Defense TEXT, Title TEXT, Level TEXT, Exp TEXT, WinRate TEXT, KilledEnemyNum TEXT, GoldNum TEXT, DiamondNum TEXT, Message TEXT);
INSERT INTO PlayerData VALUES
('1001','Player','水果猎人','100','10','新手','1','0','0','0','1000','10','保卫果园的猎人');
CREATE TABLE HavedWeaponData (ID TEXT, Type TEXT, IsDress TEXT);
INSERT INTO HavedWeaponData VALUES
('1001','BaseWeapon','1');
CREATE TABLE WeaponCfg (ID TEXT PRIMARY KEY, Type TEXT, Name TEXT, Price TEXT, Level TEXT, Force TEXT, Attack TEXT, AttackDefense TEXT, AttackTimer TEXT, DanKePath TEXT, BulletPath TEXT, Message TEXT, Capacity TEXT, Path TEXT, ShotSound TEXT, ShotNSound TEXT);
INSERT INTO WeaponCfg VALUES
('1001','BaseWeapon','手枪','0','1','80','40','0.1','0.4','DanKe','PistolBullet','初始手枪，稳定可靠','30/90','PistolWeapon','PistolShot','PistolShot'),
('1002','BaseWeapon','沙漠之鹰','300','2','90','60','0.3','0.5','DanKe','PistolBullet','威力更大的手枪','15/60','PistolWeapon','PistolShot','PistolShot'),
('2001','MainWeapon','机枪','800','1','100','25','0.2','0.1','DanKe','MainBullet','射速极快的机枪','50/150','MainWeapon','MainShot','MainShot'),
('3001','RocketWeapon','火箭筒','1500','1','60','120','0.5','1.2','DanKe','RocketBullet','威力巨大的火箭筒','3/9','RocketWeapon','RocketShot','RocketShot'),
('4001','HeavyWeapon','迫击炮','2000','1','70','200','0.6','2','DanKe','HeavyBullet','抛射炮弹，范围杀伤','2/6','HeavyWeapon','HeavyShot','HeavyShot');
CREATE TABLE BulletCfg (ID TEXT PRIMARY KEY, Type TEXT, Name TEXT, Price TEXT, Power TEXT, Level TEXT, Attack TEXT, AttackDefense TEXT, Message TEXT, EffectPath TEXT, BoomSound TEXT);
INSERT INTO BulletCfg VALUES
('1001','BaseWeapon','手枪子弹','0','80','1','40','0.1','手枪的子弹','PistolHitEff','PistolHit'),
('1002','BaseWeapon','沙漠之鹰子弹','0','90','2','60','0.3','沙漠之鹰的子弹','PistolHitEff','PistolHit'),
('2001','MainWeapon','机枪子弹','0','100','1','25','0.2','机枪的子弹','MainHitEff','MainHit'),
('3001','RocketWeapon','火箭筒子弹','0','60','1','120','0.5','火箭筒的子弹','RocketBoomEff','RocketBoom'),
('4001','HeavyWeapon','迫击炮子弹','0','70','1','200','0.6','迫击炮的子弹','HeavyBoomEff','HeavyBoom');
CREATE TABLE WeaponLimitCfg (ID TEXT PRIMARY KEY, Type TEXT, AtkLimit TEXT, AtkDefLimit TEXT, AtkTimerLimit TEXT, CapacityLimit TEXT);
INSERT INTO WeaponLimitCfg VALUES
('1001','BaseWeapon','100','1','0.2','40/120'),
('2001','MainWeapon','60','1','0.05','100/300'),
('3001','RocketWeapon','300','1','0.6','10/30'),
('4001','HeavyWeapon','500','1','1','5/15');
CREATE TABLE LevelGameCfg (ID TEXT PRIMARY KEY, Name TEXT, Message TEXT, OverTime TEXT, OverHp TEXT, OverNum TEXT, AwardGold TEXT, AwardDiamond TEXT, AwardExp TEXT, EnemyAttackAlpha TEXT, EnemyDefenseAlpha TEXT, OverTimeProgress TEXT, OverHpProgress TEXT, OverNumProgress TEXT, PicID TEXT, IsPass TEXT, WavesID TEXT, WavesWaitTime TEXT, Spare1 TEXT, Spare2 TEXT, Spare3 TEXT, Spare4 TEXT, Spare5 TEXT, IsDay TEXT);
INSERT INTO LevelGameCfg VALUES
('1-1','果园','在果园消灭来袭的水果怪物','150','50','3','60','0','15','1','1','0','0','0','1','0','1001|1002','3','0','0','0','0','0','true'),
('1-2','果园','在果园消灭来袭的水果怪物','150','50','4','70','0','20','1','1','0','0','0','1','0','1001|1003','3','0','0','0','0','0','true'),
('1-3','果园','在果园消灭来袭的水果怪物','150','50','4','80','0','25','1','1','0','0','0','1','0','1003|1004','3','0','0','0','0','0','true'),
('1-4','果园','在果园消灭来袭的水果怪物','150','50','3','90','0','30','1','1','0','0','0','1','0','1005|1002','3','0','0','0','0','0','true'),
('1-5','果园','在果园消灭来袭的水果怪物','150','50','4','100','0','35','1','1','0','0','0','1','0','1004|1006','3','0','0','0','0','0','false'),
('1-6','果园','在果园消灭来袭的水果怪物','150','50','5','110','0','40','1','1','0','0','0','1','0','1005|1003|1002','3','0','0','0','0','0','false'),
('1-7','果园','在果园消灭来袭的水果怪物','150','50','5','120','0','45','1','1','0','0','0','1','0','1006|1004|1002','3','0','0','0','0','0','false'),
('1-8','果园','在果园消灭来袭的水果怪物','150','50','7','130','1','50','1','1','0','0','0','1','0','1001|1005|1006|1002','3','0','0','0','0','0','false'),
('2-1','农场','在农场消灭来袭的水果怪物','160','55','4','110','0','25','1.1','1.1','0','0','0','2','0','1007|1005','3','0','0','0','0','0','true'),
('2-2','农场','在农场消灭来袭的水果怪物','160','55','4','120','0','30','1.1','1.1','0','0','0','2','0','1008|1003','3','0','0','0','0','0','true'),
('2-3','农场','在农场消灭来袭的水果怪物','160','55','4','130','0','35','1.1','1.1','0','0','0','2','0','1007|1010','3','0','0','0','0','0','true'),
('2-4','农场','在农场消灭来袭的水果怪物','160','55','3','140','0','40','1.1','1.1','0','0','0','2','0','1010|1009','3','0','0','0','0','0','true'),
('2-5','农场','在农场消灭来袭的水果怪物','160','55','6','150','0','45','1.1','1.1','0','0','0','2','0','1008|1007|1006','3','0','0','0','0','0','false'),
('2-6','农场','在农场消灭来袭的水果怪物','160','55','5','160','0','50','1.1','1.1','0','0','0','2','0','1003|1010|1009','3','0','0','0','0','0','false'),
('2-7','农场','在农场消灭来袭的水果怪物','160','55','5','170','0','55','1.1','1.1','0','0','0','2','0','1007|1008|1002','3','0','0','0','0','0','false'),
('2-8','农场','在农场消灭来袭的水果怪物','160','55','6','180','1','60','1.1','1.1','0','0','0','2','0','1010|1008|1009|1002','3','0','0','0','0','0','false'),
('3-1','海滩','在海滩消灭来袭的水果怪物','170','60','4','160','0','35','1.2','1.2','0','0','0','3','0','1011|1005','3','0','0','0','0','0','true'),
('3-2','海滩','在海滩消灭来袭的水果怪物','170','60','4','170','0','40','1.2','1.2','0','0','0','3','0','1012|1003','3','0','0','0','0','0','true'),
('3-3','海滩','在海滩消灭来袭的水果怪物','170','60','4','180','0','45','1.2','1.2','0','0','0','3','0','1013|1007','3','0','0','0','0','0','true'),
('3-4','海滩','在海滩消灭来袭的水果怪物','170','60','5','190','0','50','1.2','1.2','0','0','0','3','0','1011|1012|1002','3','0','0','0','0','0','true'),
('3-5','海滩','在海滩消灭来袭的水果怪物','170','60','5','200','0','55','1.2','1.2','0','0','0','3','0','1013|1008|1009','3','0','0','0','0','0','false'),
('3-6','海滩','在海滩消灭来袭的水果怪物','170','60','6','210','0','60','1.2','1.2','0','0','0','3','0','1012|1010|1011','3','0','0','0','0','0','false'),
('3-7','海滩','在海滩消灭来袭的水果怪物','170','60','7','220','0','65','1.2','1.2','0','0','0','3','0','1013|1007|1008|1002','3','0','0','0','0','0','false'),
('3-8','海滩','在海滩消灭来袭的水果怪物','170','60','7','230','1','70','1.2','1.2','0','0','0','3','0','1011|1012|1013|1009','3','0','0','0','0','0','false'),
('4-1','丛林','在丛林消灭来袭的水果怪物','180','65','3','210','0','45','1.3','1.3','0','0','0','4','0','1014|1005','3','0','0','0','0','0','true'),
('4-2','丛林','在丛林消灭来袭的水果怪物','180','65','4','220','0','50','1.3','1.3','0','0','0','4','0','1015|1011','3','0','0','0','0','0','true'),
('4-3','丛林','在丛林消灭来袭的水果怪物','180','65','4','230','0','55','1.3','1.3','0','0','0','4','0','1014|1012|1002','3','0','0','0','0','0','true'),
('4-4','丛林','在丛林消灭来袭的水果怪物','180','65','5','240','0','60','1.3','1.3','0','0','0','4','0','1015|1016','3','0','0','0','0','0','true'),
('4-5','丛林','在丛林消灭来袭的水果怪物','180','65','6','250','0','65','1.3','1.3','0','0','0','4','0','1016|1013|1009','3','0','0','0','0','0','false'),
('4-6','丛林','在丛林消灭来袭的水果怪物','180','65','5','260','0','70','1.3','1.3','0','0','0','4','0','1014|1015|1008','3','0','0','0','0','0','false'),
('4-7','丛林','在丛林消灭来袭的水果怪物','180','65','7','270','0','75','1.3','1.3','0','0','0','4','0','1016|1012|1014|1002','3','0','0','0','0','0','false'),
('4-8','丛林','在丛林消灭来袭的水果怪物','180','65','9','280','1','80','1.3','1.3','0','0','0','4','0','1015|1016|1013|1017','3','0','0','0','0','0','false'),
('5-1','火山','在火山消灭来袭的水果怪物','190','70','6','260','0','55','1.5','1.5','0','0','0','5','0','1016|1018','3','0','0','0','0','0','true'),
('5-2','火山','在火山消灭来袭的水果怪物','190','70','6','270','0','60','1.5','1.5','0','0','0','5','0','1018|1013|1002','3','0','0','0','0','0','true'),
('5-3','火山','在火山消灭来袭的水果怪物','190','70','5','280','0','65','1.5','1.5','0','0','0','5','0','1017|1016','3','0','0','0','0','0','true'),
('5-4','火山','在火山消灭来袭的水果怪物','190','70','6','290','0','70','1.5','1.5','0','0','0','5','0','1018|1015|1009','3','0','0','0','0','0','true'),
('5-5','火山','在火山消灭来袭的水果怪物','190','70','8','300','0','75','1.5','1.5','0','0','0','5','0','1016|1018|1017','3','0','0','0','0','0','false'),
('5-6','火山','在火山消灭来袭的水果怪物','190','70','9','310','0','80','1.5','1.5','0','0','0','5','0','1013|1018|1016|1002','3','0','0','0','0','0','false'),
('5-7','火山','在火山消灭来袭的水果怪物','190','70','10','320','0','85','1.5','1.5','0','0','0','5','0','1018|1016|1015|1017','3','0','0','0','0','0','false'),
('5-8','火山','在火山消灭来袭的水果怪物','190','70','10','330','1','90','1.5','1.5','0','0','0','5','0','1016|1018|1013|1017','3','0','0','0','0','0','false');
CREATE TABLE EndLessGameCfg (ID TEXT PRIMARY KEY, Name TEXT, Message TEXT, AwardGold TEXT, AwardDiamond TEXT, AwardExp TEXT, EnemyAttackAlpha TEXT, EnemyDefenseAlpha TEXT, WavesID TEXT, WavesWaitTime TEXT, IsDay TEXT);
INSERT INTO EndLessGameCfg VALUES
('1001','无尽模式','水果怪物源源不断，坚持得越久越好','0','0','0','1','1','1001|1005|1002','3','false');
CREATE TABLE WaveGroupCfg (ID TEXT PRIMARY KEY, EnemyGroup TEXT);
INSERT INTO WaveGroupCfg VALUES
('1001','1001-2'),
('1002','2001-1'),
('1003','1006-2'),
('1004','1005-2'),
('1005','1001-1|1006-1'),
('1006','1001-1|1005-1'),
('1007','1002-2'),
('1008','1003-1|1001-1'),
('1009','2002-1'),
('1010','1002-1|1006-1'),
('1011','1004-2'),
('1012','1008-2'),
('1013','1004-1|1008-1'),
('1014','1007-1'),
('1015','1007-1|1005-1'),
('1016','1002-1|1003-1|1004-1'),
('1017','2001-1|2002-1'),
('1018','1008-1|1007-1|1006-1');
CREATE TABLE EnemyCfg (ID TEXT PRIMARY KEY, Type TEXT, Name TEXT, Hp TEXT, Defense TEXT, Attack TEXT, AttackTime TEXT, AttackTimer TEXT, Level TEXT, Path TEXT, Message TEXT, Speed TEXT, AttackDistance TEXT, BornEff TEXT, DeadEff TEXT, BeHurtEff TEXT, BornSound TEXT, AttackSound TEXT, BeHurtSound TEXT, DeadSound TEXT, BornHeight TEXT);
INSERT INTO EnemyCfg VALUES
('1001','PearEnemy','鸭梨','80','10','8','2','1','1','PearEnemy','普通的鸭梨怪','4','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('1002','DragonFruitEnemy','火龙果','120','15','12','2','1','1','DragonFruitEnemy','会喷火球的火龙果','3.5','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('1003','WatermelonEnemy','西瓜','200','30','15','2','1','1','WatermelonEnemy','皮糙肉厚的西瓜','2.5','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('1004','CocoEnemy','椰子','150','20','12','2','1','1','CocoEnemy','抛射椰子弹的椰子','3','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('1005','PineAppleEnemy','菠萝','100','15','10','2','1','1','PineAppleEnemy','浑身是刺的菠萝','4','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('1006','TomatoEnemy','西红柿','60','5','10','2','1','1','TomatoEnemy','会自爆的西红柿','5','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('1007','CherryEnemy','樱桃','100','10','8','2','1','1','CherryEnemy','会分裂的樱桃','4','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('1008','BananaEnemy','香蕉','90','10','10','2','1','1','BananaEnemy','打着伞落下的香蕉','4.5','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','16'),
('2001','PearEnemy','鸭梨王','300','20','15','2','1','2','PearEnemy','鸭梨首领，击败后掉落血包','3','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10'),
('2002','WatermelonEnemy','西瓜王','400','40','20','2','1','2','WatermelonEnemy','西瓜首领，击败后掉落血包','2','30','EnemyBornEff','EnemyDeathEff','EnemyBeHurtEff','EnemyBorn','EnemyAttack','EnemyBeHurt','EnemyDead','10');
CREATE TABLE DailyTaskCfg (ID TEXT PRIMARY KEY, Name TEXT, Desc TEXT, AwardExpNum TEXT, AwardGoldNum TEXT, AwardDiamondNum TEXT, LimitGamesType TEXT, LimitWeaponType TEXT, LimitEnemysID TEXT, LockStyle TEXT, LimitProgress TEXT);
INSERT INTO DailyTaskCfg VALUES
('1001','初出茅庐','完成1局关卡模式','20','50','0','LevelGame-1','NullWeapon','0000-0','true','0'),
('1002','无尽挑战','完成2局无尽模式','30','80','0','EndLess-2','NullWeapon','0000-0','true','0'),
('1003','身经百战','完成3局关卡模式和2局无尽模式','50','150','1','LevelGame-3|EndLess-2','NullWeapon','0000-0','true','0'),
('1004','手枪达人','用手枪消灭20个水果怪物','40','100','0','LevelGame-0','BaseWeapon','0000-20','false','0'),
('1005','火龙克星','消灭20个水果怪物和5个火龙果','40','120','1','LevelGame-0','NullWeapon','0000-20|1002-5','false','0'),
('1006','机枪扫射','用机枪消灭15个鸭梨','50','150','2','LevelGame-0','MainWeapon','1001-15','false','0');
CREATE TABLE SignCfg (ID TEXT PRIMARY KEY, Exp TEXT, Gold TEXT, Diamond TEXT);
INSERT INTO SignCfg VALUES
('1001','10','100','0'),
('1002','20','150','0'),
('1003','0','200','1'),
('1004','30','0','2'),
('1005','40','250','0'),
('1006','0','300','3'),
('1007','50','500','5');
CREATE TABLE SignData (SignNum TEXT, NowSignData TEXT);
INSERT INTO SignData VALUES
('0','0');
