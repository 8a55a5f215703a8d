/*
 * Drives four bosses on the engine host's simulated clock and checks where each one is, what it
 * fires and which state it reports at set times. Small builders put each boss on an inactive
 * object, fill its inspector fields and then activate it, so Awake sees the finished setup. A
 * kinematic player placed at chosen distances from the arena centre decides whether a fight runs.
 * Moving the player out checks the reset, and moving it back checks the restart. Rounds fired are
 * counted as the drop from each gun's starting ammunition, and fireballs and bots are counted as
 * clones by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Act = EggTankStaticCombat.CombatActions;
using Fly = FlameBotBoss.Actions;
using State = BossMainScript.BossEggState;

namespace Game.Tests
{
    /// <summary>J62-J65: the orbiting boss, the flame bot, the tank and the jammer's pins.</summary>
    public class BossTests : GameTest
    {
        /// <summary>
        /// Parents the new object under the given one and sets the child's own active flag. An
        /// inactive child stays off until the code under test switches it on, which is how shields,
        /// cameras and bot groups are checked.
        /// </summary>
        static GameObject Child(GameObject parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// A bare transform at a world position, used as a spawn point, an arena centre or a
        /// waypoint.
        /// </summary>
        static Transform Point(Vector3 at)
        {
            Transform point = new GameObject("Point").transform;
            point.position = at;
            return point;
        }

        /// <summary>
        /// Counts every transform with exactly that name, so clones of one prefab are tallied under
        /// their "(Clone)" name.
        /// </summary>
        static int Count(string name)
        {
            return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
        }

        /// <summary>
        /// The rigidbody is kinematic, so physics never moves the player. Tests move it only by
        /// setting its position, for example z 300 inside a 400 arena and z 500 outside it.
        /// </summary>
        static PlayerBhysics Player(Vector3 at)
        {
            var go = new GameObject("Player");
            go.transform.position = at;
            go.AddComponent<Rigidbody>().isKinematic = true;
            return go.AddComponent<PlayerBhysics>();
        }

        // Awake reads HP: the object stays inactive until the caller has set the rest.
        static EnemyHealth Health(GameObject go, int hp)
        {
            go.SetActive(false);
            EnemyHealth health = go.AddComponent<EnemyHealth>();
            health.HP = hp;
            return health;
        }

        /// <summary>
        /// Each gun starts with 1000 rounds, far more than any run here uses.
        /// </summary>
        static EggGun Gun(GameObject parent, string name)
        {
            EggGun gun = Child(parent, name).AddComponent<EggGun>();
            gun.Ammunition = 1000;
            return gun;
        }

        static int Shots(EggGun gun)
        {
            // Rounds fired since the start: a gun that has fired twice reads 1000 - 998 = 2.
            return gun.Ammunition - gun.CurrentAmmunition;
        }

        static eggmanScript Eggman()
        {
            var go = new GameObject("Eggman");
            // Health leaves the object inactive with 10 HP, so the fields below are in place
            // before any Awake runs.
            Health(go, 10);
            eggmanScript boss = go.AddComponent<eggmanScript>();
            boss.shootingPoints = new[] { Child(go, "GunL").transform, Child(go, "GunR").transform };
            // Names and values go to Set in pairs. The health marks 8, 7, 6 and 5 sit below the
            // starting 10, so single damage steps cross them one at a time. The orbit's x and z
            // spreads are 20 and 10, at height 5.
            Set(boss, "music", go.AddComponent<AudioSource>(), "botSpawnPoint", Point(new Vector3(0, 0, 30)), "centerPoint", Point(Vector3.zero), "fireShield", Child(go, "Shield", false), "bossCamera", Child(go, "Camera", false),
                "minibots", Child(go, "Minibots", false), "fixedCamera", true, "fireballProjectile", new GameObject("Fireball"), "bot", new GameObject("Bot"),
                "bossMusic", new AudioClip("BossMusic", 100), "xSpread", 20f, "zSpread", 10f, "yOffset", 5f, "rotSpeed", 1f, "shieldLoadTime", 1f,
                "shieldLength", 0.5f, "timeBetweenFireballs", 0.5f, "maxProjectiles", 2f, "coolDownLength", 1f, "phase2Health", 5f, "fastRotateSpeed", 2f,
                "fastTimeBetweenFireballs", 0.25f, "botSpawnHealth", 8f, "botGroupSpawnHealth", 7f, "secondBotSpawnHealth", 6f);
            // Activation runs Awake on the boss and its health with every field already filled.
            go.SetActive(true);
            return boss;
        }

        [Fact]
        public void EggmanOrbitsAndInTheArenaCyclesItsShieldAndFiresVolleysBetweenCoolDowns()
        {
            Player(new Vector3(0, 0, -30));
            eggmanScript boss = Eggman();

            // With the player 30 units in front of the centre, after 0.9 s the boss is expected at
            // x = 20·cos 8.9, y = 5, z = 10·sin 8.9, to within 0.01.
            EngineHost.RunFor(0.9f);
            Assert.True(Vector3.Distance(new Vector3(20 * Mathf.Cos(8.9f), 5, 10 * Mathf.Sin(8.9f)), boss.transform.position) < 0.01f);
            // Entering the fight switches on the boss camera and plays bossMusic on the music
            // source.
            Assert.True(boss.Inbatle && boss.bossCamera.activeSelf && boss.music.isPlaying && boss.music.clip == boss.bossMusic);
            // At 0.9 s the shield is down and two fireballs are out, matching maxProjectiles of 2.
            Assert.True(!boss.fireShield.activeSelf && Count("Fireball(Clone)") == 2);
            EngineHost.RunFor(0.4f);
            // At 1.3 s the shield is up and a second pair has been fired, four clones in all.
            Assert.True(boss.fireShield.activeSelf && Count("Fireball(Clone)") == 4);
            EngineHost.RunFor(0.4f);
            // By 1.7 s the 0.5 s shield has dropped again.
            Assert.False(boss.fireShield.activeSelf);
            // After its two volleys it rests its cool-down, then fires again.
            EngineHost.RunFor(0.6f);
            // At 2.3 s the 1 s cool-down is still running, so no new fireballs appear.
            Assert.Equal(4, Count("Fireball(Clone)"));
            EngineHost.RunFor(0.4f);
            // At 2.7 s a third pair brings the count to six.
            Assert.Equal(6, Count("Fireball(Clone)"));
        }

        [Fact]
        public void EggmanSpawnsBotsAndSpeedsUpAtItsHealthMarksAndLeavingTheArenaHealsIt()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, -30));
            eggmanScript boss = Eggman();
            EnemyHealth health = boss.GetComponent<EnemyHealth>();
            // Two damage takes the boss from 10 HP to botSpawnHealth 8. Two frames later one bot
            // stands at botSpawnPoint (0, 0, 30).
            health.DealDamage(2);
            Frames(2);
            Assert.Equal(new Vector3(0, 0, 30), GameObject.Find("Bot(Clone)").transform.position);
            // At 7 HP, botGroupSpawnHealth, the minibots group turns on while the single-bot count
            // stays at 1.
            health.DealDamage(1);
            Frames(1);
            Assert.True(boss.minibots.activeSelf && Count("Bot(Clone)") == 1);
            // 6 HP is secondBotSpawnHealth, which spawns the second bot. The next step, 5 HP, is
            // phase2Health.
            health.DealDamage(1);
            Frames(1);
            health.DealDamage(1);
            Frames(1);
            // In phase 2, rotSpeed and timeBetweenFireballs take fastRotateSpeed 2 and
            // fastTimeBetweenFireballs 0.25.
            Assert.True(Count("Bot(Clone)") == 2 && boss.rotSpeed == 2 && boss.timeBetweenFireballs == 0.25f);

            // At z 150 the player has left the arena. Within a frame the boss is back at its
            // starting 10 HP and out of battle.
            player.transform.position = new Vector3(0, 0, 150);
            Frames(1);
            Assert.True(health.HP == 10 && !boss.Inbatle);
        }

        /// <summary>
        /// Builds the shared boss controller on an object left inactive by Health, with both audio
        /// sources and an arena of radius 400 round the origin. Callers add their boss script and
        /// then activate the object.
        /// </summary>
        static BossMainScript Boss(string name, int hp)
        {
            var go = new GameObject(name);
            BossMainScript main = go.AddComponent<BossMainScript>();
            main.BossEHealth = Health(go, hp);
            main.BossSFX = go.AddComponent<AudioSource>();
            main.BossVoice = go.AddComponent<AudioSource>();
            main.ArenaCenter = Point(Vector3.zero);
            main.ArenaRadious = 400;
            return main;
        }

        [Fact]
        public void FlameBotBurnsRisesFliesBombingToTheNextWaypointAndLandsWhileInAction()
        {
            // The player stands 50 units from the centre, well inside the 400 radius.
            PlayerBhysics player = Player(new Vector3(0, 0, 50));
            BossMainScript main = Boss("FlameBot", 10);
            GameObject go = main.gameObject;
            Transform body = go.transform;
            body.position = new Vector3(0, 2, 0);
            // Gravity is off, so only the bot's own code moves the body, and any change in height
            // comes from its rising and landing.
            go.AddComponent<Rigidbody>().useGravity = false;
            FlameBotBoss bot = go.AddComponent<FlameBotBoss>();
            // Three waypoints: the origin where it starts, then 40 along x, then 40 along z.
            bot.WayPoints = new[] { Point(Vector3.zero), Point(new Vector3(40, 0, 0)), Point(new Vector3(0, 0, 40)) };
            // The idle pause is 2 s, with the flamethrower starting after 0.5 s and holding for
            // 0.5 s. Bombs come 1 s into a move, with 0.2 s between burst shots.
            Set(bot, "FlameThrower", Gun(go, "Flame"), "BombLanuchers", new[] { Gun(go, "BombL"), Gun(go, "BombR") },
                "IdlePause", 2f, "FTFireDelay", 0.5f, "FTTriggerHold", 0.5f, "BombFireDelay", 1f, "BombBurstDelay", 0.2f);
            go.SetActive(true);

            EngineHost.RunFor(1f);
            // After 1 s it is idle and unmoved, and it has burnt more than ten flame rounds.
            Assert.True(bot.CurrentActions == Fly.Idle && Shots(bot.FlameThrower) > 10 && body.position == new Vector3(0, 2, 0));
            EngineHost.RunFor(1.5f);
            // At 2.5 s, past the 2 s idle, it is rising straight up: its height is between 2 and 9
            // and x is still 0.
            Assert.True(bot.CurrentActions == Fly.Raising && body.position.y > 2 && body.position.y < 9 && body.position.x == 0);
            EngineHost.RunFor(1.5f);
            // At 4 s it has reached flying height and heads for the waypoint at x 40, with no bomb
            // dropped yet.
            Assert.True(bot.CurrentActions == Fly.Moving && body.position.y >= 9 && body.position.x > 0 && Shots(bot.BombLanuchers[0]) == 0);
            EngineHost.RunFor(1f);
            // At 5 s, 1 s into the move, each launcher has dropped one bomb.
            Assert.True(bot.BombLanuchers.All(b => Shots(b) == 1));
            EngineHost.RunFor(2.5f);
            // At 7.5 s it has landed near x 40 and is idle again, with two bombs from each
            // launcher.
            Assert.True(bot.CurrentActions == Fly.Idle && body.position.y <= 2 && body.position.x > 30 && bot.BombLanuchers.All(b => Shots(b) == 2));

            // Out of the arena it rests; back in, it starts over at waypoint 1, where it is.
            int burnt = Shots(bot.FlameThrower);
            // At z 500 the player is outside the 400 radius. The fight state goes to Waiting and
            // the flamethrower count stays where it was.
            player.transform.position = new Vector3(0, 0, 500);
            EngineHost.RunFor(1f);
            Assert.True(main.BossState == State.Waiting && Shots(bot.FlameThrower) == burnt);
            player.transform.position = new Vector3(0, 0, 50);
            EngineHost.RunFor(5f);
            // Five seconds after the player returns, it has burnt again and z is still 0, so it
            // has not moved toward the third waypoint.
            Assert.True(Shots(bot.FlameThrower) > burnt && body.position.z == 0);
        }

        /// <summary>
        /// One tank phase: the HP mark that ends it, the animator state, the voice line for the
        /// change, and gun, missile, laser, cool-down and shield timings that both phases share
        /// here.
        /// </summary>
        static EggTankStaticCombat.BossStage Stage(int hp, int state, string voice)
        {
            return new EggTankStaticCombat.BossStage { HPToChangePhase = hp, LevelStage = state, ChangeVoiceLine = new AudioClip(voice, 1),
                GunsFiringTime = 2, GunsFiringRate = 0.5f, MissilesFiringTime = 1, MissilesFiringRate = 0.2f, LaserShots = 1, CoolDownTime = 1,
                ShieldRaiseSpeed = 2, ShieldTime = 1 };
        }

        // Its health sits on the core, a part of its own, so the tank outlives it.
        static EggTankStaticCombat Tank()
        {
            // Boss gives the tank a 1-HP health of its own, which the next lines replace with the
            // core's.
            BossMainScript main = Boss("Tank", 1);
            GameObject go = main.gameObject;
            GameObject core = Child(go, "Core");
            // Health deactivates the core. Switching the core back on still leaves it waiting for
            // its parent, which stays inactive until the tank itself is activated.
            main.BossEHealth = Health(core, 6);
            core.SetActive(true);
            EggTankStaticCombat tank = go.AddComponent<EggTankStaticCombat>();
            // Phase one holds until the core's 6 HP falls to 5. Phase two carries animator state 1
            // and the Angry line.
            Set(tank, "IdleTime", 1f, "ChargeHangTime", 1f, "ShieldBaseSize", 10f, "Level", go.AddComponent<Animator>(),
                "BossPhases", new[] { Stage(5, 0, "Taunt"), Stage(0, 1, "Angry") }, "LaserCannon", Gun(go, "Laser"), "TopGuns", new[] { Gun(go, "GunL"), Gun(go, "GunR") },
                "MissileBays", new[] { Gun(go, "BayL"), Gun(go, "BayR") }, "LaserCharge", go.AddComponent<ParticleSystem>(),
                "ChargeClip", new AudioClip("Charge", 5), "VoiceFireLaser", new[] { new AudioClip("FireLaser", 5) });
            // Each listed field gets its own child transform, and shield checks read the Shield
            // child's scale.
            foreach (string part in new[] { "TurretTransform", "BodyTransform", "EngineTray", "Shield" }) Set(tank, part, Child(go, part).transform);
            go.SetActive(true);
            return tank;
        }

        static string Voice(EggTankStaticCombat tank)
        {
            AudioSource voice = tank.GetComponent<BossMainScript>().BossVoice;
            // Returns the name of the clip the voice source is playing, or null when it is silent.
            return voice.isPlaying ? voice.clip.name : null;
        }

        [Fact]
        public void TankCyclesGunsMissilesAndAChargedLaserThenCoolsDown()
        {
            // At z 300 the player is inside the 400 radius, so the fight starts.
            Player(new Vector3(0, 0, 300));
            EggTankStaticCombat tank = Tank();
            AudioSource sfx = tank.GetComponent<BossMainScript>().BossSFX;

            // After the 1 s idle and 0.4 s of guns at 0.5 s a shot, each top gun has fired once
            // and no missile has gone yet.
            EngineHost.RunFor(1.4f);
            Assert.True(tank.CurrentAction == Act.FiringGuns && tank.TopGuns.All(g => Shots(g) == 1) && Shots(tank.MissileBays[0]) == 0);
            // The guns run their 2 s. At 3.4 s the missiles are firing, one from each bay.
            EngineHost.RunFor(2f);
            Assert.True(tank.CurrentAction == Act.FiringMissiles && tank.MissileBays.All(g => Shots(g) == 1));
            // The 1 s of missiles is over by 4.4 s, and the laser action starts with the FireLaser
            // line.
            EngineHost.RunFor(1f);
            Assert.True(tank.CurrentAction == Act.FiringLaser && Voice(tank) == "FireLaser");
            // At 7.4 s the laser is still charging: the charge sound and particles are on and no
            // laser shot has fired.
            EngineHost.RunFor(3f);
            Assert.True(sfx.isPlaying && sfx.clip == tank.ChargeClip && tank.GetComponent<ParticleSystem>().isPlaying);
            Assert.Equal(0, Shots(tank.LaserCannon));
            EngineHost.RunFor(1f);
            // By 8.4 s the single laser shot (LaserShots 1) is out and the 1 s cool-down is
            // running. After it the tank is idle again.
            Assert.True(tank.CurrentAction == Act.Cooldown && Shots(tank.LaserCannon) == 1);
            EngineHost.RunFor(1f);
            Assert.Equal(Act.Idle, tank.CurrentAction);
        }

        [Fact]
        public void TankShieldsOnHitsOrAClosePlayerChangesPhaseResetsAndIsDefeated()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, 300));
            EggTankStaticCombat tank = Tank();
            BossMainScript main = tank.GetComponent<BossMainScript>();
            // Two frames let the fight start before the core is hit.
            Frames(2);

            // A shot that brings it to phase 2 ends one action only, and leaves the phase's line playing.
            main.BossEHealth.gameObject.AddComponent<SphereCollider>();
            Shot(new Vector3(0, 0, -1.4f));
            // Waits at most five frames for the hit to register, then one more frame for the phase
            // change.
            for (int i = 0; i < 5 && main.BossEHealth.HP == 6; i++) Frames(1);
            Frames(1);
            // Going from 6 to 5 HP meets the first phase's mark. CurrentPhase becomes the second
            // stage and the next action is firing guns.
            Assert.True(main.BossEHealth.HP == 5 && tank.CurrentAction == Act.FiringGuns && tank.CurrentPhase == tank.BossPhases[1]);
            Assert.True(Voice(tank) == "Angry" && tank.Level.GetInteger("State") == 1);
            EngineHost.RunFor(0.6f);
            // 0.6 s later the shield has grown to ShieldBaseSize 10 on each axis while the guns
            // keep firing.
            Assert.True(tank.Shield.localScale == Vector3.one * 10 && tank.CurrentAction == Act.FiringGuns);
            EngineHost.RunFor(1.6f);
            // After the shield time has run out the shield is back to zero scale.
            Assert.Equal(Vector3.zero, tank.Shield.localScale);
            // At z 100 the player is close enough to raise the shield again.
            player.transform.position = new Vector3(0, 0, 100);
            EngineHost.RunFor(0.6f);
            Assert.Equal(Vector3.one * 10, tank.Shield.localScale);

            player.transform.position = new Vector3(0, 0, 500);
            // The reset asks for its line every frame; the line plays on, not restarted.
            EngineHost.RunFor(0.5f);
            // At z 500 the tank is waiting. The Angry line has run past 0.4 s, which shows the
            // reset did not restart it.
            Assert.True(main.BossState == State.Waiting && main.BossVoice.time > 0.4f);
            EngineHost.RunFor(0.5f);
            // By 1 s the reset is done: the tank is idle with its shield down, back in the first
            // phase, with the Taunt line playing and animator state 0.
            Assert.True(tank.CurrentAction == Act.Idle && tank.Shield.localScale == Vector3.zero);
            Assert.True(tank.CurrentPhase == tank.BossPhases[0] && Voice(tank) == "Taunt" && tank.Level.GetInteger("State") == 0);
            // The reset holds the next fight's first idle 5 s longer.
            player.transform.position = new Vector3(0, 0, 300);
            EngineHost.RunFor(5.5f);
            // At 5.5 s back in the arena it is still idle: 1 s of IdleTime plus the 5 s hold.
            Assert.Equal(Act.Idle, tank.CurrentAction);
            EngineHost.RunFor(1f);
            Assert.Equal(Act.FiringGuns, tank.CurrentAction);
            // With no health left it is defeated and stops where it was.
            main.BossEHealth.DealDamage(10);
            // Ten damage against 5 HP empties the core. After 5 s the tank reports Defeated and
            // its action is unchanged.
            EngineHost.RunFor(5f);
            Assert.True(main.BossState == State.Defeated && tank.CurrentAction == Act.FiringGuns);
        }

        /// <summary>
        /// Builds a pin with a gravity-free rigidbody, 1 HP, a homing target, a zap sound and a
        /// trigger collider. Grounded pins go straight onto the boss's pin list, in call order.
        /// </summary>
        static SB_Boss_Pin Pin(EggJammerBehaviour boss, Vector3 at, bool grounded)
        {
            GameObject go = Point(at).gameObject;
            go.AddComponent<Rigidbody>().useGravity = false;
            Health(go, 1);
            go.AddComponent<HomingTargetHolder>();
            go.AddComponent<AudioSource>().clip = new AudioClip("Zap", 1);
            SB_Boss_Pin pin = go.AddComponent<SB_Boss_Pin>();
            pin.HitCollider = go.AddComponent<SphereCollider>();
            pin.HitCollider.isTrigger = true;
            // GroundMask is layer 8 alone, matching the ground object. The arc prefab is the
            // particle system found under the boss.
            Set(pin, "Sparks", Child(go, "Sparks"), "Boss", boss, "GroundMask", (LayerMask)(1 << 8), "Grounded", grounded,
                "ArcPrefab", boss.GetComponentInChildren<ParticleSystem>());
            go.SetActive(true);
            if (grounded) boss.Pins.Add(pin);
            return pin;
        }

        [Fact]
        public void ALandedPinJoinsTheBossPinsAndArcsToThoseWithinReach()
        {
            // The ground is a 500 by 1 by 500 box at the origin, on layer 8.
            var ground = new GameObject("Ground") { layer = 8 };
            ground.AddComponent<BoxCollider>().size = new Vector3(500, 1, 500);
            EggJammerBehaviour boss = new GameObject("Jammer").AddComponent<EggJammerBehaviour>();
            boss.CurrentPhase.PinConectionDistance = 50;
            // The Arc child carries a capsule collider and a particle system, and it becomes the
            // ArcPrefab the pins use for their links.
            Child(boss.gameObject, "Arc").AddComponent<CapsuleCollider>().gameObject.AddComponent<ParticleSystem>();
            SB_Boss_Pin near = Pin(boss, new Vector3(40, 2.5f, 0), true);
            Pin(boss, new Vector3(10, 2.5f, 0), true);
            // This pin is 80 units away, beyond PinConectionDistance 50.
            Pin(boss, new Vector3(0, 2.5f, 80), true);
            SB_Boss_Pin pin = Pin(boss, new Vector3(0, 10, 0), false);
            // Falling 7.5 units at 30 units a second takes a quarter second, inside the 0.5 s run.
            pin.GetComponent<Rigidbody>().velocity = new Vector3(0, -30, 0);

            EngineHost.RunFor(0.5f);
            // It lands at y 2.5, the same height as the other pins.
            Assert.True(pin.Grounded && pin.transform.position == new Vector3(0, 2.5f, 0));
            Assert.True(pin.Sparks.activeSelf && pin.GetComponent<AudioSource>().isPlaying && boss.Pins.Count == 4 && boss.Pins[3] == pin);
            // On landing its rigidbody and health are gone, its homing target is disabled and its
            // collider is no longer a trigger.
            Assert.True(pin.GetComponent<Rigidbody>() == null && pin.GetComponent<EnemyHealth>() == null);
            Assert.False(pin.GetComponent<HomingTargetHolder>().enabled || pin.HitCollider.isTrigger);
            SB_Boss_Pin.Conection arc = Assert.Single(pin.CurrentConections);
            ParticleSystem link = arc.ConectionParticle;
            // Exactly one link is expected, to the pin 40 units away along x, with its particle
            // playing at a start lifetime of 4.
            Assert.True(arc.ContectionPos == near.transform && arc.Distance == 40 && link.isPlaying && link.main.startLifetime.constant == 4);
            // The link is parented to the new pin and faces +x, toward the linked pin.
            Assert.True(link.transform.parent == pin.transform && Vector3.Distance(Vector3.right, link.transform.forward) < 1e-4f);
            CapsuleCollider capsule = link.GetComponent<CapsuleCollider>();
            // The link's capsule is expected with centre (0, 0, 10), height 20 and radius 3.
            Assert.True(capsule.center == new Vector3(0, 0, 10) && capsule.height == 20 && capsule.radius == 3);
        }
    }
}
