/*
 * Drives the game through scripted play and checks what the player sees and keeps: scene changes,
 * GameInfo values, object positions, shown icons and saved scores. Each test calls Start first,
 * then Load to build a scene, then Play, Engine.Frame or Place to move time and objects, and reads
 * the results back through Find, Get, At, Count and Shown. The tests share static state (GameInfo,
 * Input, SceneManager, Application, PlayerPrefs), so the assembly attribute turns off parallel
 * runs. Timings are checked on both sides of a deadline, for example 2.9 seconds then 0.1 more, so
 * an off-by-one-frame change fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using V1.Enemies;
using V1.Example;
using V1.Player;
using V1.System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace V1.Tests
{
    // One test a job of shared/jobs.md, played through the example's scenes.
    public class JobTests
    {
        /// <summary>
        /// Gives each test a new, not yet existing prefs file, so PlayerPrefs.Read returns an empty
        /// table and no saved best carries over between tests. The path must be set before
        /// GameInfo.ResetToDefault, which J21 shows reads the saved best. J6, J8–J11 and J13–J15
        /// pass 3, and J6 expects that player to stay at x 0.
        /// </summary>
        private static void Start(int playerType = 0)
        {
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Scenes.Register(playerType);
            GameInfo.ResetToDefault();
        }

        /// <summary>
        /// SceneManager.LoadScene only records the name. The frame that follows is what builds the
        /// scene, so without it Find would still see the previous scene's objects.
        /// </summary>
        private static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
        }

        /// <summary>
        /// The tests pass Program.Play key names such as "Space" and "Alpha3", numbers of seconds
        /// such as "0.1", and mixes of the two separated by spaces.
        /// </summary>
        private static void Play(string line) => Program.Play(line);

        /// <summary>
        /// Returns the first object with that name, or null. Get, At, Place and Shown then throw on
        /// a missing name instead of failing an assertion.
        /// </summary>
        private static GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(o => o.name == name);

        private static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

        private static Vector3 At(string name) => Find(name).transform.position;

        private static void Place(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);

        private static int Count(string name) => Engine.SceneObjects.Count(o => o.name == name);

        private static bool Shown(string name) => Find(name).activeSelf;

        // The enemy comes on screen, then onto the player.
        private static void Touch(string enemy)
        {
            // Putting the enemy on screen first matters because J13 shows that enemies ignore hits
            // until they have been on screen. (0, -0.5) then overlaps the player, who stands at
            // (0, -1) in J15.
            Place(enemy, 3, 3);
            Play("0.1");
            Place(enemy, 0, -0.5f);
            Play("0.1");
        }

        /// <summary>
        /// Both bounds are inclusive. For example, expected 3 with the default tolerance accepts
        /// 2.9 through 3.1.
        /// </summary>
        private static void Near(float expected, float actual, float tolerance = 0.1f) =>
            Assert.InRange(actual, expected - tolerance, expected + tolerance);

        // Seconds between the next two shots of that name.
        private static float Interval(string name)
        {
            // Shots already in the scene are noted first, so only shots spawned after this call
            // count.
            var seen = Engine.SceneObjects.Where(o => o.name == name).ToList();
            var frames = new List<int>();
            // Stops after two fresh spawns or 200 frames. With fewer than two, frames[1] throws,
            // so a weapon that stops firing fails the test here.
            for (var i = 0; frames.Count < 2 && i < 200; i++)
            {
                Engine.Frame();
                var fresh = Engine.SceneObjects.Where(o => o.name == name && !seen.Contains(o)).ToList();
                if (fresh.Any())
                {
                    frames.Add(i);
                    seen.AddRange(fresh);
                }
            }
            // Frame indices times the fixed frame length. For example, spawns at i = 2 and i = 50
            // give 48 frames, that is 48 * Engine.FRAME seconds.
            return (frames[1] - frames[0]) * Engine.FRAME;
        }

        [Fact]
        public void J1_MainMenuStartsANewGameOrQuits()
        {
            Start();
            // A non-default saved best, together with the non-default values below, shows that
            // Space resets life to 5, score and map to 0, and reloads the best from the prefs
            // file.
            PlayerPrefs.SetInt("Score", 42);
            GameInfo.PlayerLife = 1;
            GameInfo.Score = 7;
            GameInfo.MapIndex = 2;
            Load("MainMenu");
            Play("Space");
            Assert.Equal("LevelInfo", SceneManager.SceneName);
            Assert.Equal((5, 0, 0, 42), (GameInfo.PlayerLife, GameInfo.Score, GameInfo.MapIndex, GameInfo.HiScore));

            Load("MainMenu");
            Play("Escape");
            // QuitCalled has a private setter and nothing shown clears it, so it stays true for
            // the rest of the run.
            Assert.True(Application.QuitCalled);
        }

        [Fact]
        public void J2_LevelSelectOpensOnHbspAndStartsAMap()
        {
            Start();
            Load("MainMenu");
            // The hidden menu opens after H, B and S. P then swaps it for the cheat panel, and
            // Alpha0 swaps back.
            Play("H B S");
            Assert.True(Shown("Menu"));
            Play("P");
            Assert.False(Shown("Menu"));
            Assert.True(Shown("Cheat"));
            Play("Alpha0");
            Assert.True(Shown("Menu"));
            Assert.False(Shown("Cheat"));
            // Alpha3 picks map index 2: the digit minus one.
            Play("H B S P Alpha3");
            Assert.Equal("LevelInfo", SceneManager.SceneName);
            Assert.Equal(2, GameInfo.MapIndex);
        }

        [Fact]
        public void J3_LevelIntroShowsTheMapThenLoadsIt()
        {
            Start();
            GameInfo.MapIndex = 1;
            GameInfo.PlayerLife = 3;
            GameInfo.AddScore(4);
            Load("LevelInfo");
            // The level number is MapIndex + 1, here 1 + 1 = 2. AddScore(4) has also raised the
            // best to 4.
            Assert.Equal(new[] { "Уровень 2", "Жизни: 3", "Очки: 4", "Максимум: 4" },
                new[] { "LevelName", "LifeCount", "ScoreCount", "HiScoreCount" }.Select(n => Get<UnityEngine.UI.Text>(n).text));
            Assert.Equal(new[] { false, true, false }, new[] { "Info1", "Info2", "Info3" }.Select(Shown));
            // The intro ends between 2.9 and 3.0 seconds, then loads the map that MapIndex 1
            // selects.
            Play("2.9");
            Assert.Equal("LevelInfo", SceneManager.SceneName);
            Play("0.1");
            Assert.Equal("Level_1_2", SceneManager.SceneName);
        }

        [Fact]
        public void J4_RunnerRunsJumpsDropsThroughPlatformsAndDiesInThePit()
        {
            Start();
            Load("Level_1_1");
            Play("1");
            // Runs at 3 units per second on the ground at y -1.
            Near(3, At("Player").x);
            Assert.Equal(-1, At("Player").y, 2);
            Assert.Equal(3, Get<Rigidbody2D>("Player").velocity.x, 2);

            Assert.True(Peak("Space") > 1.2f);
            // "Space:0.5" has to reach more than 2 units higher than a plain Space.
            Assert.True(Peak("Space:0.5") > Peak("Space") + 2);

            // Off a platform a second Space drops through it; off the ground it does not.
            Place("Player", 4.5f, 0.5f);
            // (4.5, 0.5) is on a platform, so the second Space drops the player through it and
            // below 0. At (10, -1) on the ground, the same keys only make a jump.
            Play("0.1 Space Space 0.5");
            Assert.True(At("Player").y < 0);
            Place("Player", 10, -1);
            Play("0.5 Space Space 0.5");
            Assert.True(At("Player").y > 0);

            Play("3");
            // Waits 3 seconds after load before the pit, then drops in just past PIT_START and
            // expects game over within 1.5 seconds.
            Place("Player", Scenes.PIT_START + 0.6f, -1);
            Play("1.5");
            Assert.Equal(GameStateEnum.gameover, GameInfo.GameState);
        }

        // Highest the runner gets from the ground with these keys.
        private static float Peak(string keys)
        {
            // Reloads the scene on every call, so each measurement starts from the same ground
            // position. It does not call Start, so GameInfo comes from the caller.
            Load("Level_1_1");
            Play(keys);
            var peak = At("Player").y;
            // Follows the jump for 100 more frames after the keys, keeping the highest y.
            for (var i = 0; i < 100; i++)
            {
                Engine.Frame();
                peak = global::System.Math.Max(peak, At("Player").y);
            }
            return peak;
        }

        [Fact]
        public void J5_SurferHoldsTheWaterLineAndTurnsRound()
        {
            Start();
            GameInfo.MapIndex = 1;
            Load("LevelInfo");
            // Three seconds finishes the intro and loads Level_1_2, as J3 shows for MapIndex 1.
            Play("3");
            Get<Animator>("Board").SetBool("restart", true);
            Play("1");
            Assert.False(Get<Animator>("Board").GetBool("restart"));
            // Positions are compared as ToString text, so they only have to match to the printed
            // precision.
            Assert.Equal(new Vector3(3, -3, 0).ToString(), At("Player").ToString());
            Assert.Equal(At("Player").ToString(), At("Board").ToString());

            var start = At("Player").x;
            // Space turns the surfer round: 0.7 seconds later x is 2.22 left of the start and y
            // stays on the water line at -3. The newest Shot1 then has to move more than 0.5 left
            // in 0.1 seconds.
            Play("Space 0.7");
            Near(start - 2.22f, At("Player").x, 0.01f);
            Assert.Equal(-3, At("Player").y);
            var shot = Engine.SceneObjects.Last(o => o.name == "Shot1");
            var x = shot.transform.position.x;
            Play("0.1");
            Assert.True(shot.transform.position.x < x - 0.5f);
        }

        [Fact]
        public void J6_StanderJumpsButDoesNotMove()
        {
            Start(3);
            Load("Level_1_1");
            Play("1");
            Assert.Equal(0, At("Player").x);
            Play("Space 0.2");
            Assert.True(At("Player").y > 0);
            Assert.Equal(0, At("Player").x);
        }

        [Fact]
        public void J7_SkierFollowsTheGroundBoostsOnceAndDiesOnTheSnowBall()
        {
            Start();
            Load("Level_2_2");
            // 2.4 seconds at 3 units per second gives 7.2.
            Play("2.4");
            Near(7.2f, At("Player").x);
            Assert.Equal(-1, At("Player").y, 2);
            // One boost scores 1, and the player passes 7.2 + 0.54 * 3 + 0.3 = 9.12. No Shot1 is
            // fired.
            Play("Space Space 0.5");
            Assert.Equal(1, GameInfo.Score);
            Assert.True(At("Player").x > 7.2f + 0.54f * 3 + 0.3f);
            Assert.Equal(0, Count("Shot1"));

            Load("Level_2_2");
            Play("3.2");
            var x = At("Player").x;
            Play("0.5");
            // Later on the slope the skier covers under 1 unit in 0.5 seconds.
            Assert.True(At("Player").x - x < 1);

            Place("SnowBall", At("Player").x, -1);
            Play("0.1");
            Assert.Equal(GameStateEnum.gameover, GameInfo.GameState);
        }

        [Fact]
        public void J8_WeaponsFireAtTheirRates()
        {
            Start(3);
            Load("Level_1_1");
            // The first Shot1 is in place by 0.84 seconds. It moves 1 unit per 0.1 seconds and is
            // gone within one more second.
            Play("0.84");
            Assert.Equal(1, Count("Shot1"));
            var shot = Find("Shot1").transform;
            var x = shot.position.x;
            Play("0.1");
            Near(x + 1, shot.position.x, 0.01f);
            Play("1");
            Assert.DoesNotContain(shot.gameObject, Engine.SceneObjects);
            Near(0.8f, Interval("Shot1"), 0.05f);

            Get<PlayerControllerBase>("Player").SetWeapon(2);
            Near(0.3f, Interval("Shot2"), 0.05f);

            Get<PlayerControllerBase>("Player").SetWeapon(3);
            Near(0.5f, Interval("Shot3"), 0.05f);
            // TakeLast reads the newest three Shot3 objects in scene order. Atan2 of each one's
            // forward direction gives the spread in whole degrees.
            var angles = Engine.SceneObjects.Where(o => o.name == "Shot3").TakeLast(3)
                .Select(o => o.transform.TransformDirection(1, 0, 0))
                .Select(d => (int)global::System.Math.Round(global::System.Math.Atan2(d.y, d.x) * 180 / global::System.Math.PI));
            Assert.Equal(new[] { 20, 0, -20 }, angles);

            // On the nextLevel state, all Shot2 and Shot3 are cleared within 0.1 seconds.
            GameInfo.GameState = GameStateEnum.nextLevel;
            Play("0.1");
            Assert.Equal(0, Count("Shot2") + Count("Shot3"));
        }

        [Fact]
        public void J9_BonusesGiveLifeWeaponsAndHealth()
        {
            Start(3);
            Load("Level_1_1");
            // Each bonus is dropped on the player. Life gives one life (5 to 6) and 10 points,
            // speed and shrap give 5 points each and switch to weapons 2 and 3, and health
            // restores the lost icon for 3 points (20 to 23).
            Place("Bonus_life", 0, -0.5f);
            Play("0.1");
            Assert.Equal((6, 10), (GameInfo.PlayerLife, GameInfo.Score));
            Assert.Null(Find("Bonus_life"));

            Place("Bonus_speed", 0, -0.5f);
            Play("0.1");
            Assert.Equal(15, GameInfo.Score);
            Near(0.3f, Interval("Shot2"), 0.05f);

            Place("Bonus_shrap", 0, -0.5f);
            Play("0.1");
            Assert.Equal(20, GameInfo.Score);
            Near(0.5f, Interval("Shot3"), 0.05f);

            // Three seconds of play comes before the touch, so this touch costs an icon.
            Play("3");
            Touch("Border");
            Assert.False(Shown("Heal5"));
            Place("Bonus_health", 0, -0.5f);
            Play("0.1");
            Assert.True(Shown("Heal5"));
            Assert.Equal(23, GameInfo.Score);
        }

        [Fact]
        public void J10_DamageTakesAnIconAndBlinks()
        {
            Start(3);
            Load("Level_1_1");
            Get<PlayerControllerBase>("Player").SetWeapon(2);
            Play("3.1");
            // Copies the Post's enemy shot onto the player. It costs one icon, Heal5 to Heal4, and
            // the shot is destroyed.
            var shotE = Object.Instantiate(Get<Post>("Post").Shot, new Vector3(0, -0.5f, 0), Quaternion.identity);
            Play("0.1");
            Assert.False(Shown("Heal5"));
            Assert.True(Shown("Heal4"));
            Assert.DoesNotContain(shotE, Engine.SceneObjects);

            // Hits while blinking are ignored.
            Touch("Border");
            Assert.True(Shown("Heal4"));
            // Taking damage also dropped weapon 2 back to Shot1's 0.8-second rate.
            Near(0.8f, Interval("Shot1"), 0.05f);

            // A hit at one icon is a death, not a lost icon.
            Get<PlayerControllerBase>("Player").Health = 1;
            // Waits 3 seconds first so the next touch is not ignored as a hit during blinking.
            Play("3");
            Touch("Air");
            Assert.Equal(GameStateEnum.gameover, GameInfo.GameState);
            Assert.Equal(1, Get<PlayerControllerBase>("Player").Health);
        }

        [Fact]
        public void J11_DeathCostsALifeOrEndsTheGame()
        {
            Start(3);
            GameInfo.MapIndex = 1;
            Load("Level_1_1");
            // Two deaths cost only one life (5 to 4), the first made at the moment of loading. The
            // scene stays for more than 2.9 seconds after the second, then goes to the intro with
            // MapIndex unchanged at 1.
            Get<PlayerControllerBase>("Player").PlayerDie();
            Assert.NotEqual(GameStateEnum.gameover, GameInfo.GameState);
            Play("3.1");
            Get<PlayerControllerBase>("Player").PlayerDie();
            Play("2.9");
            Assert.Equal("Level_1_1", SceneManager.SceneName);
            Play("0.2");
            Assert.Equal(("LevelInfo", 4, 1), (SceneManager.SceneName, GameInfo.PlayerLife, GameInfo.MapIndex));

            // With one life left, a death leads to GameOver within 3.1 seconds.
            GameInfo.PlayerLife = 1;
            Load("Level_1_1");
            Play("3.1");
            Get<PlayerControllerBase>("Player").PlayerDie();
            Play("3.1");
            Assert.Equal("GameOver", SceneManager.SceneName);
        }

        [Fact]
        public void J12_PauseStopsPlayAndQQuits()
        {
            Start();
            GameInfo.MapIndex = 1;
            Load("Level_1_2");
            Play("2 Escape");
            Assert.Equal(GameStateEnum.pause, GameInfo.GameState);
            Assert.True(Shown("PauseText"));
            // Every object's position is snapshotted as text. None may move during 5 paused
            // seconds.
            var before = Engine.SceneObjects.Select(o => o.transform.position.ToString()).ToList();
            Play("5");
            Assert.Equal(before, Engine.SceneObjects.Select(o => o.transform.position.ToString()));

            Play("Escape");
            Assert.Equal(GameStateEnum.game, GameInfo.GameState);
            Assert.False(Shown("PauseText"));
            // The first Escape pauses again, and Q then quits to the main menu.
            Play("Escape Q");
            Assert.Equal("MainMenu", SceneManager.SceneName);
        }

        [Fact]
        public void J13_EnemiesTakeHitsOnceOnScreen()
        {
            Start(3);
            Load("Level_1_1");
            var border = Get<Border>("Border");
            border.Life = 2;
            border.ScoreCost = 5;
            var shot = Get<PlayerControllerBase>("Player").Shot2;
            // Border has not been on screen yet, so the hit is ignored and the shot survives.
            Object.Instantiate(shot, At("Border"), Quaternion.identity);
            Play("0.1");
            Assert.Equal((2, 1), (border.Life, Count("Shot2")));

            Place("Border", 5, 3);
            Play("0.1");
            // Two hits take Life 2 to 0, give ScoreCost 5 and destroy both shots. The untouched
            // first shot is still counted.
            var hits = new[] { Object.Instantiate(shot, At("Border"), Quaternion.identity), Object.Instantiate(shot, At("Border"), Quaternion.identity) };
            Play("0.1");
            Assert.Equal((0, 5, 1), (border.Life, GameInfo.Score, Count("Shot2")));
            Assert.Empty(hits.Intersect(Engine.SceneObjects));
            Assert.True(Get<Animator>("Border").GetBool("Die"));
            // A dead enemy no longer takes shots, so this one survives and Shot2 counts 2.
            Object.Instantiate(shot, At("Border"), Quaternion.identity);
            Play("0.1");
            Assert.Equal((0, 2), (border.Life, Count("Shot2")));

            // Moving out to x 20 removes the enemy.
            Place("Border", 20, 3);
            Play("0.1");
            Assert.Null(Find("Border"));

            // Touching the player destroys it without score.
            Play("3");
            Touch("Air");
            Assert.True(Get<Animator>("Air").GetBool("Die"));
            Assert.Equal(5, GameInfo.Score);
        }

        [Fact]
        public void J14_FlyersDriftAndAirBaseSpawnsBehindThePlayer()
        {
            Start(3);
            Load("Level_1_1");
            Place("Air", 5, 3);
            // Air drifts 1 unit left per second and keeps its height. Once its Life 1 is used up
            // by a hit, it sinks about 1 unit in a second.
            Play("1");
            Assert.Equal(4, At("Air").x, 1);
            Assert.Equal(3, At("Air").y, 2);
            Get<Air>("Air").Life = 1;
            Object.Instantiate(Get<PlayerControllerBase>("Player").Shot1, At("Air"), Quaternion.identity);
            Play("1");
            Assert.Equal(2, At("Air").y, 1);

            // A second Start resets the shared state before the other scene.
            Start();
            GameInfo.MapIndex = 1;
            Load("Level_1_2");
            // Waits up to 300 frames for the first AirWater to appear.
            for (var i = 0; i < 300 && Find("AirWater") == null; i++)
            {
                Engine.Frame();
            }
            var air = Get<AirWater>("AirWater");
            // It appears 8 units behind the player at y -2.6, with speed 4 to 5 and life 1 to 3.
            Assert.Equal(new Vector3(At("Player").x - 8, -2.6f, 0).ToString(), At("AirWater").ToString());
            Assert.InRange(air.SpeedX, 4, 5);
            Assert.InRange(air.Life, 1, 3);
        }

        [Fact]
        public void J15_ShootersAimTheirShots()
        {
            // From (4, 2) toward (0, -1) the offset is (-4, -3), 5 long. Phone aims at the player
            // at speed 5. Post fires straight left at 5. StreetLight fires both ways down at 45
            // degrees, since 5 / √2 ≈ 3.54.
            Assert.Equal(new[] { "(-5.00, 0.00)" }, ShotSpeeds("Post"));
            Assert.Equal(new[] { "(-3.54, -3.54)", "(3.54, -3.54)" }, ShotSpeeds("StreetLight"));
            Assert.Equal(new[] { "(-4.00, -3.00)" }, ShotSpeeds("Phone"));
        }

        // The speeds of the first shots that the enemy fires from (4, 2) at the stander at (0, -1).
        private static string[] ShotSpeeds(string enemy)
        {
            Start(3);
            Load("Level_1_1");
            Place(enemy, 4, 2);
            // Up to 100 frames for the first ShotE to appear.
            for (var i = 0; i < 100 && Find("ShotE") == null; i++)
            {
                Engine.Frame();
            }
            var shots = Engine.SceneObjects.Where(o => o.name == "ShotE").Select(o => o.transform).ToList();
            var before = shots.Select(s => s.position).ToList();
            Engine.Frame();
            // Speed is one frame's move divided by the frame length. Sorting the text makes the
            // order of shots that fire together stable.
            return shots.Select((s, i) => ((s.position - before[i]) / Engine.FRAME).ToString()).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void J16_SnowBallRollsOnlyDuringPlay()
        {
            Start();
            Load("Level_2_2");
            Play("1");
            // The SnowBall starts at -6 and rolls 3.25 units per second along y -1.
            Near(-6 + 3.25f, At("SnowBall").x);
            Assert.Equal(-1, At("SnowBall").y, 2);
            var x = At("SnowBall").x;
            Play("Escape 1");
            Near(x, At("SnowBall").x, 0.01f);
        }

        [Fact]
        public void J17_CameraFollowsThePlayer()
        {
            Start();
            Load("Level_1_1");
            // With FollowY on, the camera keeps within 1 unit behind the player in x and tracks y
            // -1. While paused it moves at most 0.07.
            Get<CameraFollow>("Camera").FollowY = true;
            Play("2");
            Assert.InRange(At("Player").x - At("Camera").x, 0, 1);
            Assert.Equal(-1, At("Camera").y, 1);
            var x = At("Camera").x;
            Play("Escape 1");
            Near(x, At("Camera").x, 0.07f);
        }

        [Fact]
        public void J18_LevelExitLeadsToTheNextMapOrTheWin()
        {
            Start();
            Load("Level_1_1");
            Play("1");
            // Starting 1 unit short of EXIT_X, nextLevel is reached within 0.2 seconds, moving
            // MapIndex from 0 to 1 and clearing Shot1. The player then keeps running at 3 units
            // per second.
            Place("Player", Scenes.EXIT_X - 1, -1);
            Play("0.2");
            Assert.Equal((GameStateEnum.nextLevel, 1), (GameInfo.GameState, GameInfo.MapIndex));
            Assert.Equal(0, Count("Shot1"));
            var x = At("Player").x;
            Play("1");
            Assert.Equal(x + 3, At("Player").x, 1);
            Play("4");
            Assert.Equal("LevelInfo", SceneManager.SceneName);

            // MapIndex 2 is the last map, so its exit goes to GameWin and leaves MapIndex at 3.
            GameInfo.MapIndex = 2;
            Load("Level_2_2");
            Place("Player", Scenes.EXIT_X - 1, -1);
            Play("5.1");
            Assert.Equal(("GameWin", 3), (SceneManager.SceneName, GameInfo.MapIndex));
        }

        [Fact]
        public void J19_GameOverShowsTheScoresThenTheMenu()
        {
            Start();
            GameInfo.AddScore(9);
            // Setting Score directly leaves the best of 9 that AddScore set.
            GameInfo.Score = 7;
            Load("GameOver");
            Assert.Equal("Очки: 7", Get<UnityEngine.UI.Text>("ScoreCount").text);
            Assert.Equal("Максимум: 9", Get<UnityEngine.UI.Text>("HiScoreCount").text);
            // GameOver holds for more than 9.9 seconds and hands over to the menu within 10.1.
            Play("9.9");
            Assert.Equal("GameOver", SceneManager.SceneName);
            Play("0.2");
            Assert.Equal("MainMenu", SceneManager.SceneName);
        }

        [Fact]
        public void J20_GameWinShowsTheCreditsOneByOne()
        {
            Start();
            GameInfo.AddScore(9);
            Load("GameWin");
            Assert.Equal("Очки: 9", Get<UnityEngine.UI.Text>("ScoreCount").text);
            Assert.Equal("Максимум: 9", Get<UnityEngine.UI.Text>("HiScoreCount").text);
            var credits = new[] { "Credits1", "Credits2", "Credits3" };
            Assert.Equal(new[] { false, false, false }, credits.Select(Shown));
            // One credit is shown at a time, each 5 seconds after the last. The menu follows
            // between 24.9 and 25.1 seconds.
            Play("5");
            Assert.Equal(new[] { true, false, false }, credits.Select(Shown));
            Play("5");
            Assert.Equal(new[] { false, true, false }, credits.Select(Shown));
            Play("5");
            Assert.Equal(new[] { false, false, true }, credits.Select(Shown));
            Play("9.9");
            Assert.Equal("GameWin", SceneManager.SceneName);
            Play("0.2");
            Assert.Equal("MainMenu", SceneManager.SceneName);
        }

        [Fact]
        public void J21_BestScoreIsSavedAtOnceAndReadByANewGame()
        {
            Start();
            GameInfo.AddScore(12);
            // AddScore writes a new best to the prefs file at once.
            Assert.Equal(12, PlayerPrefs.GetInt("Score"));
            GameInfo.ResetToDefault();
            Assert.Equal(12, GameInfo.HiScore);

            // A score at the best leaves the saved best alone.
            PlayerPrefs.SetInt("Score", 3);
            // Score 12 only equals the best of 12, so the lower saved 3 is left unchanged.
            GameInfo.AddScore(12);
            Assert.Equal((12, 3), (GameInfo.HiScore, PlayerPrefs.GetInt("Score")));
        }
    }
}
