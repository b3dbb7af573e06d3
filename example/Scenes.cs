// The host's scenes: what the editor would hold, made as plain objects with no art. Each object is
// named like the field it fills.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using V1.Enemies;
using V1.Player;
using V1.System;
using V1.UI;

namespace V1.Example
{
    public static class Scenes
    {
        public const float PIT_START = 50;
        public const float PIT_END = 53;
        public const float EXIT_X = 60;

        private static int _playerType;

        // playerType 1 to 4 makes every level use that player; 0 gives each level its own.
        public static void Register(int playerType)
        {
            _playerType = playerType;
            SceneManager.Register("MainMenu", MainMenu);
            SceneManager.Register("LevelInfo", LevelInfo);
            SceneManager.Register("GameOver", GameOver);
            SceneManager.Register("GameWin", GameWin);
            SceneManager.Register("Level_1_1", Level);
            SceneManager.Register("Level_1_2", Level);
            SceneManager.Register("Level_2_2", Level);
        }

        private static void MainMenu()
        {
            var menu = Make("MainMenu").AddComponent<MainMenu>();
            menu.Menu = Make("Menu");
            menu.Cheat = Make("Cheat");
        }

        private static void LevelInfo()
        {
            var load = Make("LoadLevel").AddComponent<LoadLevel>();
            load.LevelName = Label("LevelName");
            load.LifeCount = Label("LifeCount");
            load.ScoreCount = Label("ScoreCount");
            load.HiScoreCount = Label("HiScoreCount");
            load.Info1 = Make("Info1");
            load.Info2 = Make("Info2");
            load.Info3 = Make("Info3");
        }

        private static void GameOver()
        {
            var over = Make("GameOver").AddComponent<GameOver>();
            over.ScoreCount = Label("ScoreCount");
            over.HiScoreCount = Label("HiScoreCount");
        }

        private static void GameWin()
        {
            var win = Make("GameWin").AddComponent<GameWin>();
            win.ScoreCount = Label("ScoreCount");
            win.HiScoreCount = Label("HiScoreCount");
            win.TextList = new[] { Make("Credits1"), Make("Credits2"), Make("Credits3") };
        }

        // One level for the three maps: the ground with a pit, a platform, the player, one enemy
        // and one bonus of each kind ahead, and the exit at the end.
        private static void Level()
        {
            var scene = SceneManager.SceneName;
            var type = _playerType != 0 ? _playerType : scene == "Level_1_1" ? 1 : scene == "Level_1_2" ? 2 : 4;
            var line = type == 2 ? -3f : -1f;
            var physics = LayerMask.NameToLayer("Physics");

            var camera = Make("Camera", 0, 0, "MainCamera");
            Box(Make("Ground", -40, -1.5f, "Ground"), 80 + 2 * PIT_START, 1).gameObject.layer = physics;
            Box(Make("Ground", PIT_END + 50, -1.5f, "Ground"), 100, 1).gameObject.layer = physics;
            Box(Make("Platform", 6, 0.4f), 4, 0.2f).gameObject.layer = physics;

            var player = Make("Player", 0, line, "Player");
            player.layer = LayerMask.NameToLayer("Player");
            player.AddComponent<Rigidbody2D>().gravityScale = type == 1 || type == 3 ? 1 : 0;
            Box(player, 1, 1).offset = new Vector2(0, 0.5f);
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<Animator>();
            player.AddComponent<AudioSource>();
            PlayerControllerBase controller = type switch
            {
                1 => player.AddComponent<PlayerControllerType1>(),
                2 => player.AddComponent<PlayerControllerType2>(),
                3 => player.AddComponent<PlayerControllerType3>(),
                _ => player.AddComponent<PlayerControllerType4>(),
            };
            controller.Heal1 = Make("Heal1");
            controller.Heal2 = Make("Heal2");
            controller.Heal3 = Make("Heal3");
            controller.Heal4 = Make("Heal4");
            controller.Heal5 = Make("Heal5");
            controller.PauseText = Make("PauseText");
            controller.ShotPoint = Make("ShotPoint", 0.6f, line + 0.5f).transform;
            controller.ShotPoint.parent = player.transform;
            controller.ShotsParent = Make("ShotsParent").transform;
            controller.Shot1 = ShotPrefab<Shot>("Shot1", "ShotP");
            controller.Shot2 = ShotPrefab<Shot>("Shot2", "ShotP");
            controller.Shot3 = ShotPrefab<Shot>("Shot3", "ShotP");
            controller.AudioSpace = Clip("space");
            controller.AudioShot = Clip("shot");
            controller.AudioBonus = Clip("bonus");
            controller.AudioDamage = Clip("damage");
            controller.AudioMenu = Clip("menu");
            if (type == 2 || type == 4)
            {
                var board = Make("Board", 0, line);
                board.AddComponent<SpriteRenderer>();
                board.AddComponent<Animator>().AddBehaviour(new BoardRestart());
                if (controller is PlayerControllerType2 surfer)
                {
                    surfer.Board = board;
                }
                else
                {
                    ((PlayerControllerType4)controller).Board = board;
                }
            }
            camera.AddComponent<CameraFollow>().Player = player.transform;

            var y = line + 0.5f;
            var enemyShot = ShotPrefab<ShotController>("ShotE", "ShotE");
            var enemyShots = Make("EnemyShots").transform;
            Enemy<Border>("Border", 20, y);
            Enemy<Air>("Air", 26, y);
            Armed(Enemy<Post>("Post", 32, y), enemyShot, enemyShots);
            Armed(Enemy<StreetLight>("StreetLight", 38, 3), enemyShot, enemyShots);
            Armed(Enemy<Phone>("Phone", 44, y + 1), enemyShot, enemyShots).Player = player.transform;

            Bonus(BonusTypeEnum.life, 10, y);
            Bonus(BonusTypeEnum.speed, 12, y);
            Bonus(BonusTypeEnum.shrap, 14, y);
            Bonus(BonusTypeEnum.health, 48, y);

            var exit = Make("NextLevel", EXIT_X, 0);
            Box(exit, 1, 20).isTrigger = true;
            exit.AddComponent<NextLevel>();

            if (scene == "Level_1_2")
            {
                var spawner = Make("AirBase").AddComponent<AirBase>();
                spawner.Player = player.transform;
                spawner.EnemiesParent = Make("EnemiesParent").transform;
                spawner.AirPrefab = GameObject.Prefab("AirWater");
                Armour<AirWater>(spawner.AirPrefab);
            }
            if (scene == "Level_2_2")
            {
                var snowBall = Make("SnowBall", -6, line, "Enemy");
                Box(snowBall, 1, 1).isTrigger = true;
                snowBall.AddComponent<SnowBall>();
                Box(Make("Accelerator", 8, y, "Accelerator"), 2, 2).isTrigger = true;
            }
        }

        private static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        private static Text Label(string name)
        {
            return Make(name).AddComponent<Text>();
        }

        private static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }

        private static BoxCollider2D Box(GameObject go, float width, float height)
        {
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            return box;
        }

        // What an enemy needs beside its script: a trigger box, a sprite, an animator and sounds.
        private static T Armour<T>(GameObject go) where T : EnemyBase, new()
        {
            Box(go, 1, 1).isTrigger = true;
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
            var enemy = go.AddComponent<T>();
            enemy.AudioDamage = Clip("enemy damage");
            enemy.AudioDie = Clip("enemy die");
            return enemy;
        }

        private static T Enemy<T>(string name, float x, float y) where T : EnemyBase, new()
        {
            return Armour<T>(Make(name, x, y));
        }

        private static T Armed<T>(T enemy, GameObject shot, Transform shots) where T : ArmoredEnemyBase
        {
            enemy.Shot = shot;
            enemy.ShotsParent = shots;
            enemy.ShotPoint = enemy.transform;
            return enemy;
        }

        private static GameObject ShotPrefab<T>(string name, string tag) where T : ShotController, new()
        {
            var shot = GameObject.Prefab(name);
            shot.tag = tag;
            Box(shot, 0.3f, 0.3f).isTrigger = true;
            shot.AddComponent<SpriteRenderer>();
            shot.AddComponent<T>();
            return shot;
        }

        private static void Bonus(BonusTypeEnum type, float x, float y)
        {
            var bonus = Make("Bonus_" + type, x, y, "Bonus");
            Box(bonus, 1, 1).isTrigger = true;
            bonus.AddComponent<BonusBase>().BonusType = type;
        }
    }
}
