/*
 * Looks up display text and sprites for bag items, builds, map markers, level pictures and
 * survival stats, using static tables keyed by enum or id. Item, build and stat rows share one
 * layout: a sprite path, then three names, then three descriptions in the same language order.
 * GetText picks a cell from a row by offset and GameData.lang, and GetRowSprite loads the row's
 * first cell. Builds without a row of their own borrow the row of the item they make through
 * Constants.stayBuildMap. Every sprite goes through LoadSprite, which loads each path from
 * Resources once and keeps the result.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no instance state: every member is static, and the tables are filled by their
/// initializers.
/// </summary>
public class BuildUtil
{
	// Each row: sprite path, then names in 简, 繁, English, then descriptions in the same order.
	private static Dictionary<Wuping, string[]> wupingMap = new Dictionary<Wuping, string[]>()
	{
		{ Wuping.BigLeaf, new string[] { "CailiaoUI/bigLeafCailiao", "大叶子", "大葉子", "Big Leaf", "宽大的叶子，能搭棚子，也能引火。", "寬大的葉子，能搭棚子，也能引火。", "A broad leaf for roofs and for lighting fires." } },
		{ Wuping.FloorTree, new string[] { "CailiaoUI/floorTreeCailiao", "倒下的树", "倒下的樹", "Fallen Tree", "能搬动的树干，用石斧可以劈出5根劈柴。", "能搬動的樹幹，用石斧可以劈出5根劈柴。", "A log you can carry; a stone axe splits it into 5 firewood." } },
		{ Wuping.FireWood, new string[] { "CailiaoUI/fireWoodCailiao", "劈柴", "劈柴", "Firewood", "劈好的木柴，添进火堆能烧很久。", "劈好的木柴，添進火堆能燒很久。", "Split wood that keeps a fire burning long." } },
		{ Wuping.HardLittleWood, new string[] { "CailiaoUI/hardLittleWoodCailiao", "硬木柴", "硬木柴", "Hardwood", "结实的小木头，做工具和生火都用得上。", "結實的小木頭，做工具和生火都用得上。", "Sturdy small wood for tools and fires." } },
		{ Wuping.FireGrass, new string[] { "CailiaoUI/fireGrassCailiao", "干草", "乾草", "Dry Grass", "干透的草，一点就着。", "乾透的草，一點就著。", "Dry grass that catches fire at once." } },
		{ Wuping.Tengtiao, new string[] { "CailiaoUI/tengtiaoCailiao", "树藤", "樹藤", "Vine", "结实的树藤，能搓线，也能绑东西。", "結實的樹藤，能搓線，也能綁東西。", "A strong vine for ropes and lashings." } },
		{ Wuping.Shuzhi, new string[] { "CailiaoUI/shuzhiCailiao", "树枝", "樹枝", "Branch", "细长的树枝，做工具和生火的材料。", "細長的樹枝，做工具和生火的材料。", "A thin branch for tools and fires." } },
		{ Wuping.SharpStone, new string[] { "CailiaoUI/sharpStoneCailiao", "尖石", "尖石", "Sharp Stone", "边缘锋利的石头，能磨成石刀。", "邊緣鋒利的石頭，能磨成石刀。", "A stone with a sharp edge, good for a knife." } },
		{ Wuping.ZhuziTree, new string[] { "CailiaoUI/zhuziTreeCailiao", "竹子", "竹子", "Bamboo", "中空的竹子，能做竹叉、竹子壶和过滤器。", "中空的竹子，能做竹叉、竹子壺和過濾器。", "Hollow bamboo for forks, flasks and filters." } },
		{ Wuping.FrogMeatFresh, new string[] { "MeatUI/frogMeatFresh", "生青蛙肉", "生青蛙肉", "Raw Frog Meat", "生的青蛙肉，烤熟才能吃。", "生的青蛙肉，烤熟才能吃。", "Raw frog meat; cook it before eating." } },
		{ Wuping.FrogMeatCanEat, new string[] { "MeatUI/frogMeatCanEat", "烤青蛙肉", "烤青蛙肉", "Roast Frog Meat", "烤熟的青蛙肉，可以吃了。", "烤熟的青蛙肉，可以吃了。", "Cooked frog meat, ready to eat." } },
		{ Wuping.FishMeatFresh, new string[] { "MeatUI/fishMeatFresh", "生鱼肉", "生魚肉", "Raw Fish", "刚抓到的鱼，烤熟才能吃。", "剛抓到的魚，烤熟才能吃。", "A fresh fish; cook it before eating." } },
		{ Wuping.FishMeatCanEat, new string[] { "MeatUI/fishMeatCanEat", "烤鱼", "烤魚", "Grilled Fish", "烤得喷香的鱼。", "烤得噴香的魚。", "A nicely grilled fish." } },
		{ Wuping.LittleMeatFresh, new string[] { "MeatUI/littleMeatFresh", "生小块肉", "生小塊肉", "Raw Small Meat", "一小块生肉，烤熟才能吃。", "一小塊生肉，烤熟才能吃。", "A small piece of raw meat; cook it first." } },
		{ Wuping.LittleMeatCanEat, new string[] { "MeatUI/littleMeatCanEat", "烤小块肉", "烤小塊肉", "Roast Small Meat", "烤熟的小块肉。", "烤熟的小塊肉。", "A small piece of roast meat." } },
		{ Wuping.BigMeatFresh, new string[] { "MeatUI/bigMeatFresh", "生大块肉", "生大塊肉", "Raw Big Meat", "一大块生肉，烤熟才能吃。", "一大塊生肉，烤熟才能吃。", "A big piece of raw meat; cook it first." } },
		{ Wuping.BigMeatCanEat, new string[] { "MeatUI/bigMeatCanEat", "烤大块肉", "烤大塊肉", "Roast Big Meat", "烤熟的大块肉，很顶饱。", "烤熟的大塊肉，很頂飽。", "A big piece of roast meat, very filling." } },
		{ Wuping.GreatMeatFresh, new string[] { "MeatUI/greatMeatFresh", "生兽腿肉", "生獸腿肉", "Raw Haunch", "大型野兽的腿肉，烤熟才能吃。", "大型野獸的腿肉，烤熟才能吃。", "A haunch of a big beast; cook it first." } },
		{ Wuping.GreatMeatCanEat, new string[] { "MeatUI/greatMeatCanEat", "烤兽腿肉", "烤獸腿肉", "Roast Haunch", "烤熟的兽腿肉，够吃好一阵。", "烤熟的獸腿肉，夠吃好一陣。", "A roast haunch that lasts a while." } },
		{ Wuping.LittleFishMeat, new string[] { "MeatUI/littleFishMeat", "小鱼肉", "小魚肉", "Small Fish", "小鱼的肉，直接就能吃。", "小魚的肉，直接就能吃。", "Small fish, fine to eat raw." } },
		{ Wuping.ShrimpMeat, new string[] { "MeatUI/shrimpMeat", "虾肉", "蝦肉", "Shrimp", "鲜嫩的虾肉，直接就能吃。", "鮮嫩的蝦肉，直接就能吃。", "Tender shrimp, fine to eat raw." } },
		{ Wuping.SmallWaterTrap, new string[] { "TrapUI/smallWaterTrap", "小鱼钓竿", "小魚釣竿", "Small Fishing Rod", "放在浅水里，能钓到小鱼小虾。", "放在淺水裡，能釣到小魚小蝦。", "Set in shallow water to catch small fish and shrimp." } },
		{ Wuping.SmallBirdTrap, new string[] { "TrapUI/smallBirdTrap", "初级鸟陷阱", "初級鳥陷阱", "Simple Bird Trap", "放在地上，能抓到小鸟和老鼠。", "放在地上，能抓到小鳥和老鼠。", "Set on the ground to catch birds and rats." } },
		{ Wuping.BirdObject, new string[] { "MeatUI/birdObject", "小鸟", "小鳥", "Bird", "抓到的小鸟，用石刀处理能得到肉。", "抓到的小鳥，用石刀處理能得到肉。", "A caught bird; butcher it with a stone knife." } },
		{ Wuping.BigWaterTrap, new string[] { "TrapUI/bigWaterTrap", "大鱼钓竿", "大魚釣竿", "Big Fishing Rod", "放在深水里，能钓到大鱼。", "放在深水裡，能釣到大魚。", "Set in deep water to catch big fish." } },
		{ Wuping.GrassJiaobai, new string[] { "FoodUI/grassJiaobaiIcon", "茭白", "茭白", "Water Bamboo", "水边长的茭白，脆嫩可以生吃。", "水邊長的茭白，脆嫩可以生吃。", "A crisp stem from the water's edge, edible raw." } },
		{ Wuping.GrassYecaomei, new string[] { "FoodUI/grassYecaomeiIcon", "野草莓", "野草莓", "Wild Strawberry", "酸甜的野草莓。", "酸甜的野草莓。", "A sweet and sour wild strawberry." } },
		{ Wuping.GrassMoguFresh, new string[] { "FoodUI/grassMoguFreshIcon", "生蘑菇", "生蘑菇", "Raw Mushroom", "生蘑菇，烤熟才能吃。", "生蘑菇，烤熟才能吃。", "A raw mushroom; cook it first." } },
		{ Wuping.GrassMoguCanEat, new string[] { "FoodUI/grassMoguCanEatIcon", "烤蘑菇", "烤蘑菇", "Grilled Mushroom", "烤熟的蘑菇，香气扑鼻。", "烤熟的蘑菇，香氣撲鼻。", "A grilled mushroom that smells great." } },
		{ Wuping.GrassZushun, new string[] { "FoodUI/grassZushunIcon", "竹笋", "竹筍", "Bamboo Shoot", "鲜嫩的竹笋，生吃做菜都行。", "鮮嫩的竹筍，生吃做菜都行。", "A tender shoot, raw or in a stew." } },
		{ Wuping.FrogObject, new string[] { "MeatUI/frogObject", "青蛙", "青蛙", "Frog", "抓到的青蛙，用石刀处理能得到青蛙肉。", "抓到的青蛙，用石刀處理能得到青蛙肉。", "A caught frog; butcher it for frog meat." } },
		{ Wuping.JiayuFresh, new string[] { "MeatUI/JiayuMeatFresh", "生甲鱼", "生甲魚", "Raw Turtle", "难抓的甲鱼，烤熟才能吃。", "難抓的甲魚，烤熟才能吃。", "A hard-won turtle; cook it first." } },
		{ Wuping.JiayuCanEat, new string[] { "MeatUI/jiayuCanEat", "烤甲鱼", "烤甲魚", "Roast Turtle", "烤熟的甲鱼，非常滋补。", "烤熟的甲魚，非常滋補。", "Roast turtle, very nourishing." } },
		{ Wuping.Shengjiang, new string[] { "FoodUI/shengjiangIcon", "生姜", "生薑", "Ginger", "辛辣的生姜，能驱寒，也能敷伤口。", "辛辣的生薑，能驅寒，也能敷傷口。", "Hot ginger that warms you and helps heal wounds." } },
		{ Wuping.Digua, new string[] { "FoodUI/diguaIcon", "地瓜", "地瓜", "Sweet Potato", "埋在土里的地瓜，很顶饱。", "埋在土裡的地瓜，很頂飽。", "A sweet potato from the ground, very filling." } },
		{ Wuping.Niaodan, new string[] { "FoodUI/niaodanIcon", "鸟蛋", "鳥蛋", "Bird Egg", "鸟窝里的蛋。", "鳥窩裡的蛋。", "An egg from a nest." } },
		{ Wuping.Shupi, new string[] { "CailiaoUI/shupiCailiao", "树皮", "樹皮", "Bark", "剥下的树皮，能做树皮壶。", "剝下的樹皮，能做樹皮壺。", "Peeled bark for a bark flask." } },
		{ Wuping.ShuLine, new string[] { "CailiaoUI/shuLineCailiao", "树藤线", "樹藤線", "Vine Rope", "树藤搓成的线，做陷阱和弓都要用。", "樹藤搓成的線，做陷阱和弓都要用。", "Rope twisted from vines, for traps and bows." } },
		{ Wuping.BigBirdTrap, new string[] { "TrapUI/bigBirdTrap", "高级鸟陷阱", "高級鳥陷阱", "Advanced Bird Trap", "能抓到山鸡、海鸟和野鸭。", "能抓到山雞、海鳥和野鴨。", "Catches pheasants, seabirds and ducks." } },
		{ Wuping.SanjiBirdObj, new string[] { "MeatUI/sanjiBirdObj", "山鸡", "山雞", "Pheasant", "抓到的山鸡，用石刀处理能得到肉。", "抓到的山雞，用石刀處理能得到肉。", "A caught pheasant; butcher it for meat." } },
		{ Wuping.BambooBox, new string[] { "CailiaoUI/bambooBoxCailiao", "竹子壶", "竹子壺", "Bamboo Flask", "空的竹子壶，能装水，放在地上能接雨水。", "空的竹子壺，能裝水，放在地上能接雨水。", "An empty flask; fill it with water or set it out for rain." } },
		{ Wuping.ShupiBox, new string[] { "CailiaoUI/shupiBoxCailiao", "树皮壶", "樹皮壺", "Bark Flask", "空的树皮壶，能装水，放在地上能接雨水。", "空的樹皮壺，能裝水，放在地上能接雨水。", "An empty flask; fill it with water or set it out for rain." } },
		{ Wuping.BambooBoxWithWater, new string[] { "CailiaoUI/bambooBoxWithWaterCailiao", "装满水的竹子壶", "裝滿水的竹子壺", "Bamboo Flask of Water", "装着干净的水，可以喝。", "裝著乾淨的水，可以喝。", "Clean water to drink." } },
		{ Wuping.ShupiBoxWithWater, new string[] { "CailiaoUI/shupiBoxWithWaterCailiao", "装满水的树皮壶", "裝滿水的樹皮壺", "Bark Flask of Water", "装着干净的水，可以喝。", "裝著乾淨的水，可以喝。", "Clean water to drink." } },
		{ Wuping.TuziObj, new string[] { "MeatUI/tuziObj", "兔子", "兔子", "Rabbit", "抓到的兔子，用石刀处理能得到肉。", "抓到的兔子，用石刀處理能得到肉。", "A caught rabbit; butcher it for meat." } },
		{ Wuping.Shiban, new string[] { "CailiaoUI/shibanCailiao", "石板", "石板", "Stone Slab", "从大石头上敲下的石板。", "從大石頭上敲下的石板。", "A slab knocked off a boulder." } },
		{ Wuping.StoneTrap, new string[] { "TrapUI/stoneTrap", "石陷阱", "石陷阱", "Stone Trap", "能压住兔子、老鼠和四脚蛇。", "能壓住兔子、老鼠和四腳蛇。", "Traps rabbits, rats and lizards." } },
		{ Wuping.LaoshuObj, new string[] { "MeatUI/laoshuObj", "老鼠", "老鼠", "Rat", "抓到的老鼠，用石刀处理能得到一点肉。", "抓到的老鼠，用石刀處理能得到一點肉。", "A caught rat; butcher it for a little meat." } },
		{ Wuping.Houmianbao, new string[] { "FoodUI/houmianbaoIcon", "猴面包", "猴麵包", "Baobab Fruit", "猴面包树的果实，又甜又顶饱。", "猴麵包樹的果實，又甜又頂飽。", "The sweet, filling fruit of the baobab." } },
		{ Wuping.HoumianbaoGen, new string[] { "FoodUI/houmianbaoGenIcon", "猴面包树根", "猴麵包樹根", "Baobab Root", "猴面包树的根，水分很多。", "猴麵包樹的根，水分很多。", "A baobab root full of water." } },
		{ Wuping.DirtyWater, new string[] { "CailiaoUI/dirtyWaterCailiao", "泥水", "泥水", "Muddy Water", "浑浊的泥水，用竹子壶装起来过滤后才能喝。", "渾濁的泥水，用竹子壺裝起來過濾後才能喝。", "Muddy water; fill a bamboo flask and filter it first." } },
		{ Wuping.XianrenzhuGuoshi, new string[] { "FoodUI/xianrenzhuGuoshiIcon", "仙人柱果", "仙人柱果", "Cactus Fruit", "仙人柱上的果子，水分充足。", "仙人柱上的果子，水分充足。", "A juicy cactus fruit." } },
		{ Wuping.Yelvcao, new string[] { "FoodUI/yelvcaoIcon", "野驴草", "野驢草", "Wild Donkey Grass", "荒原上的野草，嚼起来有点苦。", "荒原上的野草，嚼起來有點苦。", "A bitter grass of the plains." } },
		{ Wuping.FloorStone, new string[] { "CailiaoUI/floorStoneCailiao", "大石头", "大石頭", "Boulder", "能搬动的大石头，用石斧可以敲出3块石板。", "能搬動的大石頭，用石斧可以敲出3塊石板。", "A stone you can carry; a stone axe breaks it into 3 slabs." } },
		{ Wuping.BigAnimalTrap, new string[] { "TrapUI/bigAnimalTrap", "大陷阱", "大陷阱", "Big Trap", "能困住野猪这样的大动物。", "能困住野豬這樣的大動物。", "Holds big animals such as wild boars." } },
		{ Wuping.SijiaosheObj, new string[] { "MeatUI/sijiaosheObj", "四脚蛇", "四腳蛇", "Lizard", "抓到的四脚蛇，用石刀处理能得到肉。", "抓到的四腳蛇，用石刀處理能得到肉。", "A caught lizard; butcher it for meat." } },
		{ Wuping.PigObj, new string[] { "MeatUI/pigObj", "野猪", "野豬", "Wild Boar", "太重了放不进背包，扛回营地用石刀处理。", "太重了放不進背包，扛回營地用石刀處理。", "Too heavy for the bag; carry it to a camp and butcher it." } },
		{ Wuping.Bingcao, new string[] { "FoodUI/bingcaoIcon", "冰草", "冰草", "Ice Plant", "挂满水珠的冰草，能解渴。", "掛滿水珠的冰草，能解渴。", "A dewy ice plant that quenches thirst." } },
		{ Wuping.WolfObj, new string[] { "MeatUI/wolfObj", "狼", "狼", "Wolf", "危险的野狼，常在夜里出没。", "危險的野狼，常在夜裡出沒。", "A dangerous wolf that roams at night." } },
		{ Wuping.LiegouObj, new string[] { "MeatUI/liegouObj", "猎狗", "獵狗", "Hunting Dog", "凶猛的猎狗，最好离它远点。", "兇猛的獵狗，最好離它遠點。", "A fierce hunting dog; keep away." } },
		{ Wuping.WaterSignFloorStone, new string[] { "CailiaoUI/waterSignFloorStoneCailiao", "记号石", "記號石", "Marker Stone", "能搬动的石头，可以用来标记水源。", "能搬動的石頭，可以用來標記水源。", "A stone you can carry to mark a water source." } },
		{ Wuping.YeziGuoshi, new string[] { "FoodUI/yeziGuoshiIcon", "椰子", "椰子", "Coconut", "先喝椰子水，还能吃到椰肉。", "先喝椰子水，還能吃到椰肉。", "Drink the water, then eat the flesh." } },
		{ Wuping.YeziGuorou, new string[] { "FoodUI/yeziGuorouIcon", "椰肉", "椰肉", "Coconut Flesh", "白白的椰肉，香甜可口。", "白白的椰肉，香甜可口。", "Sweet white coconut flesh." } },
		{ Wuping.Haicao, new string[] { "FoodUI/haicaoIcon", "海草", "海草", "Seaweed", "海边捡的海草，可以吃。", "海邊撿的海草，可以吃。", "Seaweed from the shore, edible." } },
		{ Wuping.YunaiFresh, new string[] { "MeatUI/yunaiFresh", "生云蜗", "生雲蝸", "Raw Snail", "湿地里的蜗牛，烤熟才能吃。", "濕地裡的蝸牛，烤熟才能吃。", "A marsh snail; cook it first." } },
		{ Wuping.YunaiCanEat, new string[] { "MeatUI/yunaiCanEat", "烤云蜗", "烤雲蝸", "Roast Snail", "烤熟的云蜗。", "烤熟的雲蝸。", "A roast snail." } },
		{ Wuping.Beilei, new string[] { "MeatUI/beilei", "贝类", "貝類", "Shellfish", "海滩上的贝壳，里面的肉能吃。", "海灘上的貝殼，裡面的肉能吃。", "Shells from the beach with meat inside." } },
		{ Wuping.SeaLuyuFresh, new string[] { "MeatUI/seaLuyuFresh", "生海鲈鱼", "生海鱸魚", "Raw Sea Bass", "肥美的海鲈鱼，烤熟才能吃。", "肥美的海鱸魚，烤熟才能吃。", "A fat sea bass; cook it first." } },
		{ Wuping.SeaLuyuCanEat, new string[] { "MeatUI/seaLuyuCanEat", "烤海鲈鱼", "烤海鱸魚", "Grilled Sea Bass", "烤熟的海鲈鱼。", "烤熟的海鱸魚。", "A grilled sea bass." } },
		{ Wuping.HaixiaFresh, new string[] { "MeatUI/haixiaFresh", "生海虾", "生海蝦", "Raw Prawn", "海里的大虾，烤熟才能吃。", "海裡的大蝦，烤熟才能吃。", "A sea prawn; cook it first." } },
		{ Wuping.HaixiaCanEat, new string[] { "MeatUI/haixiaCanEat", "烤海虾", "烤海蝦", "Grilled Prawn", "烤熟的海虾。", "烤熟的海蝦。", "A grilled prawn." } },
		{ Wuping.HainiaoObj, new string[] { "MeatUI/hainiaoObj", "海鸟", "海鳥", "Seabird", "抓到的海鸟，用石刀处理能得到肉。", "抓到的海鳥，用石刀處理能得到肉。", "A caught seabird; butcher it for meat." } },
		{ Wuping.PangxieFresh, new string[] { "MeatUI/pangxieFresh", "生螃蟹", "生螃蟹", "Raw Crab", "横着走的螃蟹，烤熟才能吃。", "橫著走的螃蟹，烤熟才能吃。", "A sideways crab; cook it first." } },
		{ Wuping.PangxieCanEat, new string[] { "MeatUI/pangxieCanEat", "烤螃蟹", "烤螃蟹", "Roast Crab", "烤熟的螃蟹。", "烤熟的螃蟹。", "A roast crab." } },
		{ Wuping.YezixieFresh, new string[] { "MeatUI/yezixieFresh", "生椰子蟹", "生椰子蟹", "Raw Coconut Crab", "爱爬椰子树的大螃蟹，烤熟才能吃。", "愛爬椰子樹的大螃蟹，烤熟才能吃。", "A big crab that climbs palms; cook it first." } },
		{ Wuping.YezixieCanEat, new string[] { "MeatUI/yezixieCanEat", "烤椰子蟹", "烤椰子蟹", "Roast Coconut Crab", "烤熟的椰子蟹。", "烤熟的椰子蟹。", "A roast coconut crab." } },
		{ Wuping.YeziTrap, new string[] { "TrapUI/yeziTrap", "椰子蟹陷阱", "椰子蟹陷阱", "Coconut Crab Trap", "用椰子做诱饵，专抓椰子蟹。", "用椰子做誘餌，專抓椰子蟹。", "Baited with coconut to catch coconut crabs." } },
		{ Wuping.DalongxiaFresh, new string[] { "MeatUI/dalongxiaFresh", "生大龙虾", "生大龍蝦", "Raw Lobster", "少见的大龙虾，烤熟才能吃。", "少見的大龍蝦，烤熟才能吃。", "A rare lobster; cook it first." } },
		{ Wuping.DalongxiaCanEat, new string[] { "MeatUI/dalongxiaCanEat", "烤大龙虾", "烤大龍蝦", "Roast Lobster", "烤熟的大龙虾。", "烤熟的大龍蝦。", "A roast lobster." } },
		{ Wuping.DaeyuObj, new string[] { "MeatUI/daeyuObj", "大鱼", "大魚", "Big Fish", "一条大鱼，用石刀处理能得到很多鱼肉。", "一條大魚，用石刀處理能得到很多魚肉。", "A big fish; butcher it for plenty of fish." } },
		{ Wuping.BambooBoxWithSeaWater, new string[] { "CailiaoUI/bambooBoxWithSeaWaterCailiao", "海水竹子壶", "海水竹子壺", "Bamboo Flask of Seawater", "海水不能直接喝，过滤后才行。", "海水不能直接喝，過濾後才行。", "Seawater; filter it before drinking." } },
		{ Wuping.ShupiBoxWithSeaWater, new string[] { "CailiaoUI/shupiBoxWithSeaWaterCailiao", "海水树皮壶", "海水樹皮壺", "Bark Flask of Seawater", "海水不能直接喝，过滤后才行。", "海水不能直接喝，過濾後才行。", "Seawater; filter it before drinking." } },
		{ Wuping.BambooBoxWithDirtyWater, new string[] { "CailiaoUI/bambooBoxWithDirtyWaterCailiao", "泥水竹子壶", "泥水竹子壺", "Bamboo Flask of Muddy Water", "泥水不能直接喝，过滤后才行。", "泥水不能直接喝，過濾後才行。", "Muddy water; filter it before drinking." } },
		{ Wuping.ShupiBoxWithDirtyWater, new string[] { "CailiaoUI/shupiBoxWithDirtyWaterCailiao", "泥水树皮壶", "泥水樹皮壺", "Bark Flask of Muddy Water", "泥水不能直接喝，过滤后才行。", "泥水不能直接喝，過濾後才行。", "Muddy water; filter it before drinking." } },
		{ Wuping.CookSenlinShanzhen, new string[] { "CookUI/CookSenlinShanzhen", "森林山珍", "森林山珍", "Forest Delicacies", "山菌野味一锅炖。", "山菌野味一鍋燉。", "Forest mushrooms and game in one pot." } },
		{ Wuping.CookShengjiangHongmeiTang, new string[] { "CookUI/CookShengjiangHongmeiTang", "生姜红莓汤", "生薑紅莓湯", "Ginger Berry Soup", "暖身的生姜红莓汤。", "暖身的生薑紅莓湯。", "A warming soup of ginger and berries." } },
		{ Wuping.CookWaterFish, new string[] { "CookUI/CookWaterFish", "水煮鱼", "水煮魚", "Boiled Fish", "鲜嫩的水煮鱼。", "鮮嫩的水煮魚。", "Tender boiled fish." } },
		{ Wuping.CookTuziDunZushun, new string[] { "CookUI/CookTuziDunZushun", "兔子炖竹笋", "兔子燉竹筍", "Rabbit with Bamboo Shoots", "兔肉和竹笋炖在一起。", "兔肉和竹筍燉在一起。", "Rabbit stewed with bamboo shoots." } },
		{ Wuping.CookSanjiDunMogu, new string[] { "CookUI/CookSanjiDunMogu", "山鸡炖蘑菇", "山雞燉蘑菇", "Pheasant with Mushrooms", "山鸡和蘑菇炖在一起。", "山雞和蘑菇燉在一起。", "Pheasant stewed with mushrooms." } },
		{ Wuping.CookFrogZhou, new string[] { "CookUI/CookFrogZhou", "青蛙粥", "青蛙粥", "Frog Porridge", "香滑的青蛙粥。", "香滑的青蛙粥。", "A smooth frog porridge." } },
		{ Wuping.CookXunRou, new string[] { "CookUI/CookXunRou", "熏肉", "燻肉", "Smoked Meat", "用火慢慢熏好的肉，能放很久。", "用火慢慢燻好的肉，能放很久。", "Meat slowly smoked over the fire; it keeps." } },
		{ Wuping.CookShala, new string[] { "CookUI/CookShala", "沙拉", "沙拉", "Salad", "新鲜的野菜沙拉。", "新鮮的野菜沙拉。", "A fresh salad of wild greens." } },
		{ Wuping.CookPidan, new string[] { "CookUI/CookPidan", "披萨", "披薩", "Pizza", "荒野里烤出来的披萨。", "荒野裡烤出來的披薩。", "A pizza baked in the wild." } },
		{ Wuping.CookShanjiDunYeguo, new string[] { "CookUI/CookShanjiDunYeguo", "山鸡炖野果", "山雞燉野果", "Pheasant with Wild Fruit", "山鸡和野果炖在一起。", "山雞和野果燉在一起。", "Pheasant stewed with wild fruit." } },
		{ Wuping.CookTurouDunYeguo, new string[] { "CookUI/CookTurouDunYeguo", "兔肉炖野果", "兔肉燉野果", "Rabbit with Wild Fruit", "兔肉和野果炖在一起。", "兔肉和野果燉在一起。", "Rabbit stewed with wild fruit." } },
		{ Wuping.CookWaterLuyu, new string[] { "CookUI/CookWaterLuyu", "水煮鲈鱼", "水煮鱸魚", "Boiled Sea Bass", "鲜美的水煮鲈鱼。", "鮮美的水煮鱸魚。", "Delicate boiled sea bass." } },
		{ Wuping.CookSeaBirdDinner, new string[] { "CookUI/CookSeaBirdDinner", "海鸟大餐", "海鳥大餐", "Seabird Feast", "丰盛的海鸟大餐。", "豐盛的海鳥大餐。", "A rich seabird feast." } },
		{ Wuping.CookZhusunDunYunai, new string[] { "CookUI/CookZhusunDunYunai", "竹笋炖云蜗", "竹筍燉雲蝸", "Snail with Bamboo Shoots", "竹笋和云蜗炖在一起。", "竹筍和雲蝸燉在一起。", "Snails stewed with bamboo shoots." } },
		{ Wuping.CookSercetPangxie, new string[] { "CookUI/CookSercetPangxie", "秘制螃蟹", "秘製螃蟹", "Secret Recipe Crab", "按秘方做的螃蟹。", "按秘方做的螃蟹。", "Crab cooked to a secret recipe." } },
		{ Wuping.CookDelisLongxia, new string[] { "CookUI/CookDelisLongxia", "龙虾大餐", "龍蝦大餐", "Lobster Feast", "美味的龙虾大餐。", "美味的龍蝦大餐。", "A delicious lobster feast." } },
		{ Wuping.CookHaixianDacan, new string[] { "CookUI/CookHaixianDacan", "海鲜大餐", "海鮮大餐", "Seafood Dinner", "用大龙虾和岛上的食材做的海鲜大餐。", "用大龍蝦和島上的食材做的海鮮大餐。", "A seafood dinner of lobster and island food." } },
		{ Wuping.SeaStar, new string[] { "CailiaoUI/seaStarCailiao", "海星", "海星", "Starfish", "漂亮的海星，值得收藏。", "漂亮的海星，值得收藏。", "A pretty starfish worth keeping." } },
		{ Wuping.YunshanLeaf, new string[] { "CailiaoUI/yunshanLeafCailiao", "云山树叶", "雲山樹葉", "Yunshan Leaf", "又大又厚的树叶，能搭云山草房。", "又大又厚的樹葉，能搭雲山草房。", "A big thick leaf for a Yunshan leaf house." } },
		{ Wuping.XiaTrap, new string[] { "TrapUI/xiaTrap", "虾笼", "蝦籠", "Shrimp Cage", "放在水里，能抓到虾、小龙虾和黄鳝。", "放在水裡，能抓到蝦、小龍蝦和黃鱔。", "Set in water to catch shrimp, crayfish and eels." } },
		{ Wuping.HuangshanFresh, new string[] { "MeatUI/huangshanFresh", "生黄鳝", "生黃鱔", "Raw Eel", "滑溜溜的黄鳝，烤熟才能吃。", "滑溜溜的黃鱔，烤熟才能吃。", "A slippery eel; cook it first." } },
		{ Wuping.HuangshanCanEat, new string[] { "MeatUI/huangshanCanEat", "烤黄鳝", "烤黃鱔", "Grilled Eel", "烤熟的黄鳝。", "烤熟的黃鱔。", "A grilled eel." } },
		{ Wuping.XiaolongxiaFresh, new string[] { "MeatUI/xiaolongxiaFresh", "生小龙虾", "生小龍蝦", "Raw Crayfish", "沼泽里的小龙虾，烤熟才能吃。", "沼澤裡的小龍蝦，烤熟才能吃。", "A swamp crayfish; cook it first." } },
		{ Wuping.XiaolongxiaCanEat, new string[] { "MeatUI/xiaolongxiaCanEat", "熟小龙虾", "熟小龍蝦", "Cooked Crayfish", "红彤彤的熟小龙虾。", "紅彤彤的熟小龍蝦。", "A bright red cooked crayfish." } },
		{ Wuping.NianyuFresh, new string[] { "MeatUI/nianyuFresh", "生鲶鱼", "生鯰魚", "Raw Catfish", "长着胡须的鲶鱼，烤熟才能吃。", "長著鬍鬚的鯰魚，烤熟才能吃。", "A whiskered catfish; cook it first." } },
		{ Wuping.NianyuCanEat, new string[] { "MeatUI/nianyuCanEat", "烤鲶鱼", "烤鯰魚", "Grilled Catfish", "烤熟的鲶鱼。", "烤熟的鯰魚。", "A grilled catfish." } },
		{ Wuping.Lajiao, new string[] { "FoodUI/lajiaoIcon", "辣椒", "辣椒", "Chili", "火辣的辣椒，做菜时少放一点。", "火辣的辣椒，做菜時少放一點。", "A hot chili; use a little in cooking." } },
		{ Wuping.BigShuihulu, new string[] { "CailiaoUI/bigShuihuluCailiao", "大池塘葫芦", "大池塘葫蘆", "Big Pond Gourd", "泡在池塘里的大葫芦，打开看看里面有没有小龙虾。", "泡在池塘裡的大葫蘆，打開看看裡面有沒有小龍蝦。", "A gourd from the pond; open it to look for crayfish." } },
		{ Wuping.YeyaObj, new string[] { "MeatUI/yeyaObj", "野鸭", "野鴨", "Wild Duck", "抓到的野鸭，用石刀处理能得到肉。", "抓到的野鴨，用石刀處理能得到肉。", "A caught duck; butcher it for meat." } },
		{ Wuping.Fengmi, new string[] { "FoodUI/fengmiIcon", "蜂蜜", "蜂蜜", "Honey", "香甜的野蜂蜜。", "香甜的野蜂蜜。", "Sweet wild honey." } },
		{ Wuping.ShuihuluHua, new string[] { "CailiaoUI/shuihuluHuaCailiao", "池塘葫芦花", "池塘葫蘆花", "Pond Gourd Flower", "池塘葫芦开的花，蜜蜂很喜欢。", "池塘葫蘆開的花，蜜蜂很喜歡。", "A pond gourd flower that bees love." } },
		{ Wuping.CookMalaXiaolongxia, new string[] { "CookUI/CookMalaXiaolongxia", "麻辣小龙虾", "麻辣小龍蝦", "Spicy Crayfish", "又麻又辣的小龙虾。", "又麻又辣的小龍蝦。", "Crayfish, hot and numbing." } },
		{ Wuping.CookHexianhui, new string[] { "CookUI/CookHexianhui", "河鲜烩", "河鮮燴", "River Food Stew", "鱼虾黄鳝一锅烩。", "魚蝦黃鱔一鍋燴。", "Fish, shrimp and eel in one stew." } },
		{ Wuping.CookYeyaDunZushun, new string[] { "CookUI/CookYeyaDunZushun", "野鸭炖竹笋", "野鴨燉竹筍", "Duck with Bamboo Shoots", "野鸭和竹笋炖在一起。", "野鴨和竹筍燉在一起。", "Duck stewed with bamboo shoots." } },
		{ Wuping.CookYeweiYunaiZhou, new string[] { "CookUI/CookYeweiYunaiZhou", "野味云蜗粥", "野味雲蝸粥", "Game and Snail Porridge", "野味和云蜗熬成的粥。", "野味和雲蝸熬成的粥。", "A porridge of game and snails." } },
		{ Wuping.CookFengmiBing, new string[] { "CookUI/CookFengmiBing", "蜂蜜饼", "蜂蜜餅", "Honey Cake", "甜甜的蜂蜜饼。", "甜甜的蜂蜜餅。", "A sweet honey cake." } },
		{ Wuping.CookFengmiJiang, new string[] { "CookUI/CookFengmiJiang", "蜂蜜酱", "蜂蜜醬", "Honey Sauce", "浓稠的蜂蜜酱。", "濃稠的蜂蜜醬。", "A thick honey sauce." } },
	};

	// Builds that are no bag item. The others take the row of the item they make (Constants.stayBuildMap).
	private static Dictionary<BuildThing, string[]> buildMap = new Dictionary<BuildThing, string[]>()
	{
		{ BuildThing.Fire, new string[] { "BuildUI/fire", "火堆", "火堆", "Campfire", "取暖、烤食物，还能吓退野兽。", "取暖、烤食物，還能嚇退野獸。", "For warmth and cooking; it keeps beasts away." } },
		{ BuildThing.GreenHouse, new string[] { "BuildUI/greenHouse", "草棚", "草棚", "Grass Shelter", "能睡觉、存放东西的简易棚子。", "能睡覺、存放東西的簡易棚子。", "A simple shelter to sleep in and store things." } },
		{ BuildThing.StoneKnife, new string[] { "BuildUI/stoneKnife", "石刀", "石刀", "Stone Knife", "能割东西、处理猎物。", "能割東西、處理獵物。", "Cuts things and butchers game." } },
		{ BuildThing.StoneAx, new string[] { "BuildUI/stoneAx", "石斧", "石斧", "Stone Axe", "能劈开树干和大石头。", "能劈開樹幹和大石頭。", "Splits logs and boulders." } },
		{ BuildThing.BambooFork, new string[] { "BuildUI/bambooFork", "竹叉", "竹叉", "Bamboo Fork", "投出去能叉到鱼和小动物。", "投出去能叉到魚和小動物。", "Throw it to spear fish and small animals." } },
		{ BuildThing.Gong, new string[] { "BuildUI/gong", "弓", "弓", "Bow", "配合箭使用，能射中远处的猎物。", "配合箭使用，能射中遠處的獵物。", "Shoots arrows at distant game." } },
		{ BuildThing.Arrow, new string[] { "BuildUI/arrow", "箭", "箭", "Arrow", "用弓射出，射完记得捡回来。", "用弓射出，射完記得撿回來。", "Shot from a bow; pick it up again." } },
		{ BuildThing.HandFire, new string[] { "BuildUI/handFire", "火把", "火把", "Torch", "夜里照明，也能点火。", "夜裡照明，也能點火。", "Lights the night and kindles fires." } },
		{ BuildThing.ProtectFire, new string[] { "BuildUI/protectFire", "防雨火堆", "防雨火堆", "Rainproof Campfire", "有遮挡的火堆，下雨也不会熄灭。", "有遮擋的火堆，下雨也不會熄滅。", "A covered fire that rain cannot put out." } },
		{ BuildThing.Wadiqi, new string[] { "BuildUI/wadiqi", "挖地器", "挖地器", "Digger", "能挖出埋在土里的东西。", "能挖出埋在土裡的東西。", "Digs up what is buried." } },
		{ BuildThing.HighTool, new string[] { "BuildUI/highTool", "高级工具", "高級工具", "Advanced Tool", "更结实的工具，能采到更难拿的东西。", "更結實的工具，能採到更難拿的東西。", "A stronger tool for harder gathering." } },
		{ BuildThing.ShuLine, new string[] { "CailiaoUI/shuLineCailiao", "树藤线", "樹藤線", "Vine Rope", "树藤搓成的线，做陷阱和弓都要用。", "樹藤搓成的線，做陷阱和弓都要用。", "Rope twisted from vines, for traps and bows." } },
		{ BuildThing.StoneHouse, new string[] { "BuildUI/stoneHouse", "石小屋", "石小屋", "Stone Hut", "比草棚更结实，能存放更多东西。", "比草棚更結實，能存放更多東西。", "Sturdier than a shelter and stores more." } },
		{ BuildThing.Guolvqi, new string[] { "BuildUI/guolvqi", "过滤器", "過濾器", "Water Filter", "配合火，把泥水和海水滤成能喝的水。", "配合火，把泥水和海水濾成能喝的水。", "With fire, turns muddy water and seawater into drinking water." } },
		{ BuildThing.Lubiao, new string[] { "BuildUI/lubiao", "路标", "路標", "Signpost", "立在地上，会显示在地图上；拆掉退回2块石板。", "立在地上，會顯示在地圖上；拆掉退回2塊石板。", "Shows on the map; taking it down returns 2 slabs." } },
		{ BuildThing.YunshanLeafHouse, new string[] { "BuildUI/yunshanLeafHouse", "云山草房", "雲山草房", "Yunshan Leaf House", "用云山树叶搭的草房，能挡住沼泽的风雨。", "用雲山樹葉搭的草房，能擋住沼澤的風雨。", "A leaf house that keeps out the swamp rain." } },
	};

	/// <summary>
	/// Only four MapThing values have an icon here, and GetMapSprite returns null for any other
	/// without touching Resources.
	/// </summary>
	private static Dictionary<MapThing, string> mapSpriteMap = new Dictionary<MapThing, string>()
	{
		{ MapThing.Home, "MapUI/homeIcon" },
		{ MapThing.Lubiao, "MapUI/lubiaoIcon" },
		{ MapThing.Water, "MapUI/waterIcon" },
		{ MapThing.Sea, "MapUI/seaIcon" },
	};

	// Stat id 0 food, 1 water, 2 stamina, 3 health; rows as in wupingMap.
	public static Dictionary<int, string[]> tinengSpriteMap = new Dictionary<int, string[]>()
	{
		{ 0, new string[] { "IconUI/foodIcon", "食物", "食物", "Food", "饱腹程度，吃东西能恢复，降到0会饿死。", "飽腹程度，吃東西能恢復，降到0會餓死。", "How full you are; eat to restore it, at 0 you starve." } },
		{ 1, new string[] { "IconUI/waterIcon", "水分", "水分", "Water", "喝水能恢复，降到0会渴死。", "喝水能恢復，降到0會渴死。", "Drink to restore it; at 0 you die of thirst." } },
		{ 2, new string[] { "IconUI/tiliIcon", "体力", "體力", "Stamina", "采集、建造都要消耗体力，睡觉能恢复。", "採集、建造都要消耗體力，睡覺能恢復。", "Gathering and building use it; sleep restores it." } },
		{ 3, new string[] { "IconUI/healthIcon", "健康", "健康", "Health", "淋雨和熬夜会损害健康，降到0会病死。", "淋雨和熬夜會損害健康，降到0會病死。", "Rain and cold nights wear it down; at 0 you die of sickness." } },
	};

	/// <summary>
	/// Keyed by resource path rather than by enum, and shared by every lookup in the class. Entries
	/// are added only by LoadSprite and never removed.
	/// </summary>
	private static Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();

	/// <summary>
	/// Returns the name cell of the item's row in the current language, or an empty string for a
	/// Wuping with no row.
	/// </summary>
	public static string GetWupingName(Wuping wp)
	{
		// Offset 0 selects the name group. For example, Wuping.FireWood with English selected
		// reads row[3 + 0], the English name.
		return GetText(WupingRow(wp), 0);
	}

	/// <summary>
	/// Same row as the name, moved to the description group.
	/// </summary>
	public static string GetWupingMsg(Wuping wp)
	{
		// Offset 3 skips past the three names. For example, with ChineseFt selected, cell 2 + 3 =
		// 5 is read, the traditional description.
		return GetText(WupingRow(wp), 3);
	}

	/// <summary>
	/// Loads the row's first cell. A Wuping with no row gives null, and nothing is loaded or cached
	/// for it.
	/// </summary>
	public static Sprite GetWupingSprite(Wuping wp)
	{
		return GetRowSprite(WupingRow(wp));
	}

	/// <summary>
	/// The name of a build, taken from buildMap or, failing that, from the row of the item it
	/// makes.
	/// </summary>
	public static string GetBuildName(BuildThing bt)
	{
		return GetText(BuildRow(bt), 0);
	}

	/// <summary>
	/// Description cells, found through the same row as the name, so an unknown BuildThing gives an
	/// empty string here too.
	/// </summary>
	public static string GetBuildMsg(BuildThing bt)
	{
		return GetText(BuildRow(bt), 3);
	}

	/// <summary>
	/// BuildThing.ShuLine and Wuping.ShuLine share one path, so whichever is asked for first loads
	/// the sprite and the other reuses the cached one.
	/// </summary>
	public static Sprite GetBuildSprite(BuildThing bt)
	{
		return GetRowSprite(BuildRow(bt));
	}

	/// <summary>
	/// Map icons are bare paths with no text, so they skip the row helpers and go straight to
	/// LoadSprite.
	/// </summary>
	public static Sprite GetMapSprite(MapThing mt)
	{
		// Checked first, so an unlisted marker returns null rather than making the dictionary
		// indexer throw.
		if (!mapSpriteMap.ContainsKey(mt))
		{
			return null;
		}
		return LoadSprite(mapSpriteMap[mt]);
	}

	// The level picture's path is sceneInfoMap[level][0].
	public static Sprite GetSceneSprite(int level)
	{
		// A level missing from sceneInfoMap gives null before its entry is read, so the indexer
		// cannot throw for it.
		if (!Constants.sceneInfoMap.ContainsKey(level))
		{
			return null;
		}
		// The path goes through the same cache as every other sprite, so each level picture is
		// loaded at most once.
		return LoadSprite(Constants.sceneInfoMap[level][0]);
	}

	/// <summary>
	/// Stat ids 0 to 3 have rows, and any other id gives a null sprite.
	/// </summary>
	public static Sprite GetTinengSprite(int id)
	{
		return GetRowSprite(TinengRow(id));
	}

	/// <summary>
	/// Reads the name cell for a stat. An id outside 0 to 3 gives an empty string.
	/// </summary>
	public static string GetTinengName(int id)
	{
		return GetText(TinengRow(id), 0);
	}

	/// <summary>
	/// For example, id 1 with Chinese selected reads row[1 + 3], which is row[4], the simplified
	/// description.
	/// </summary>
	public static string GetTinengInfo(int id)
	{
		return GetText(TinengRow(id), 3);
	}

	/// <summary>
	/// Returns null rather than throwing for a Wuping without a row. GetText turns that null into
	/// an empty string, and GetRowSprite into a null sprite.
	/// </summary>
	private static string[] WupingRow(Wuping wp)
	{
		// The ContainsKey test guards the indexer, which would otherwise throw for a missing key.
		if (wupingMap.ContainsKey(wp))
		{
			return wupingMap[wp];
		}
		return null;
	}

	/// <summary>
	/// Resolves a build's row in two steps, so builds that are also bag items need no copy of the
	/// item's text.
	/// </summary>
	private static string[] BuildRow(BuildThing bt)
	{
		// buildMap is searched first, so a BuildThing listed there keeps that row even if
		// stayBuildMap also maps it to an item.
		if (buildMap.ContainsKey(bt))
		{
			return buildMap[bt];
		}
		// Otherwise the build is turned into the Wuping it makes, and that item's row is used.
		if (Constants.stayBuildMap.ContainsKey(bt))
		{
			// The borrowed row can itself be null when the item has no row in wupingMap, and that
			// null passes through unchanged.
			return WupingRow(Constants.stayBuildMap[bt]);
		}
		// When neither table knows the build, callers get an empty name and a null sprite.
		return null;
	}

	/// <summary>
	/// Follows the same null-on-miss rule as WupingRow, for stat ids.
	/// </summary>
	private static string[] TinengRow(int id)
	{
		if (tinengSpriteMap.ContainsKey(id))
		{
			return tinengSpriteMap[id];
		}
		return null;
	}

	// offset 0 picks the name, 3 the description; any language but the two Chinese ones reads English.
	private static string GetText(string[] row, int offset)
	{
		// A null row is the only miss signal from the row lookups, and it is answered with an
		// empty string so the shown text is empty rather than null.
		if (row == null)
		{
			return string.Empty;
		}
		// GameData.lang is read on every call and no text is cached, so a language change shows up
		// on the next lookup.
		if (GameData.lang.Equals(Language.Chinese))
		{
			return row[1 + offset];
		}
		// Traditional Chinese sits one cell after simplified in both the name group and the
		// description group.
		if (GameData.lang.Equals(Language.ChineseFt))
		{
			return row[2 + offset];
		}
		// For English with offset 3 this reads row[6]. That is the last cell, since every row
		// shown has seven cells, so no read goes past the end.
		return row[3 + offset];
	}

	/// <summary>
	/// Cell 0 holds the sprite path in every row, whatever the language.
	/// </summary>
	private static Sprite GetRowSprite(string[] row)
	{
		if (row == null)
		{
			return null;
		}
		// The path goes to LoadSprite, so rows sharing a path share one Sprite object.
		return LoadSprite(row[0]);
	}

	// A missing sprite loads as null and that null is cached too.
	private static Sprite LoadSprite(string path)
	{
		// Whole path strings are compared, so the first call for a path loads it and every later
		// call returns the stored value.
		if (!spriteCache.ContainsKey(path))
		{
			// Resources.Load takes the path relative to a Resources folder without its extension,
			// and the as-cast leaves null for anything that is not a Sprite.
			spriteCache.Add(path, Resources.Load(path, typeof(Sprite)) as Sprite);
		}
		// The value is read back from the cache, so the first caller and every later caller get
		// the same object.
		return spriteCache[path];
	}
}
