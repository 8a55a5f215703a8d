/*
 * Drives the ground enemies through whole behaviours. Each test builds a flat ground and a player
 * whose kinematic body reports a velocity without moving. It also builds an inactive enemy
 * template that an EnemySpawner copies on its first frame, with a bridge component carrying ranges
 * and settings. The engine then runs for set times, and the test reads the copy's animator Action
 * value, its body's velocity, its particles and the clip on its AudioSource to follow each change
 * of state. Motobug and BataBata share one template builder, while EggPawn adds a gun, a shield
 * and a spine. The last test drives a BadnikController placed directly, with no spawner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J44-J47: the ground enemies, spawned as their spawner and bridge hold them, near a
    /// player on the ground.</summary>
    public class GroundEnemyTests : GameTest
    {
        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        // Ground with its top at y 0, on layer 8.
        static void Ground()
        {
            // The EggPawn's ray mask sees only layer 8, so its rays find this ground. The bugs'
            // masks see every layer.
            var ground = new GameObject("Ground") { layer = 8 };
            ground.transform.position = new Vector3(0, -0.5f, 0);
            ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 2000);
        }

        // Its body reports the velocity but stays put: the controller that moves it isn't here.
        static PlayerBhysics Player(Vector3 position, Vector3 velocity)
        {
            var go = new GameObject("Player") { tag = "Player" };
            go.transform.position = position;
            Rigidbody body = go.AddComponent<Rigidbody>();
            // Kinematic, so physics never moves it. Tests move it only by assigning its position.
            body.isKinematic = true;
            body.velocity = velocity;
            // With the default capsule height of 2, a centre one unit up makes it span y 0 to 2,
            // standing on the ground.
            go.AddComponent<CapsuleCollider>().center = Vector3.up;
            PlayerBhysics player = go.AddComponent<PlayerBhysics>();
            // The enemies read these resources. The knock-out test uses the action manager and its
            // special action control to put the player in Shadow Teleport.
            player.Resources.Sounds = go;
            player.Resources.Actions = go.AddComponent<ActionManager>();
            player.Resources.Actions.Action08 = go.AddComponent<SpecialActionControl>();
            return player;
        }

        // An enemy as its prefab holds it: inactive until its spawner copies it. The hit sphere
        // holds the rays' origin one unit up, so the enemy's own rays miss it.
        static GameObject Template(string name, int hp)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.AddComponent<Rigidbody>().useGravity = false;
            go.AddComponent<HomingTargetHolder>();
            go.AddComponent<EnemyHealth>().HP = hp;
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
            SphereCollider hit = go.AddComponent<SphereCollider>();
            hit.center = Vector3.up;
            hit.radius = 1;
            return go;
        }

        // Motobug and BataBata share their inspector fields.
        static T Bug<T>(int hp) where T : MonoBehaviour
        {
            GameObject go = Template(typeof(T).Name, hp);
            T bug = go.AddComponent<T>();
            // A mask of ~0 has every bit set, so the bug's rays can hit colliders on any layer.
            Set(bug, "enemyAnitor", go.GetComponent<Animator>(), "HitCollider", go.GetComponent<SphereCollider>(), "audioSrc", go.GetComponent<AudioSource>(), "rayMask", (LayerMask)~0);
            // Each of the three names gets its own ParticleSystem on the enemy.
            foreach (string smoke in new[] { "BurnoutSmoke", "JetEngine_L", "JetEngine_R" }) Set(bug, smoke, go.AddComponent<ParticleSystem>());
            // A single key at 1 makes each acceleration curve flat at 1 for all time.
            foreach (string curve in new[] { "patrolAcel", "ChaseAceleration", "ROAceleration" }) Set(bug, curve, new AnimationCurve(new Keyframe(0, 1)));
            // Only the Motobug has an EngineSrc. It gets its own AudioSource, apart from the one
            // the tests read for brake and seek clips.
            if (bug is NewMotobugBehaviour) Set(bug, "EngineSrc", go.AddComponent<AudioSource>());
            return bug;
        }

        // The spawner and its bridge with the bridge's inspector fields; one frame spawns the
        // enemy and sends it the values.
        static EnemySpawner Spawn<TBridge>(Component template, Vector3 at, params object[] fields) where TBridge : MonoBehaviour
        {
            var go = new GameObject("Spawner");
            go.transform.position = at;
            EnemySpawner spawner = go.AddComponent<EnemySpawner>();
            spawner.Enemy = template.gameObject;
            // The fields go to the bridge, not the enemy. The frame that follows does the
            // spawning, so the template's own scripts never run.
            Set(go.AddComponent<TBridge>(), fields);
            Frames(1);
            return spawner;
        }

        /// <summary>
        /// Bridge values for the Motobug and BataBata spawns. EggPawn passes its own aimingRange
        /// and fireCount.
        /// </summary>
        static readonly object[] Ranges = { "detectionRange", 90f, "chaseRange", 200f, "patrolRange", 10f };

        static GameObject Motobug(NewMotobugBehaviour template)
        {
            // Enemyed is the live copy the spawner made, not the template.
            return Spawn<NewMotobugBehaviourController>(template, Vector3.zero, Ranges).Enemyed;
        }

        [Fact]
        public void MotobugRevsAtASlowPlayerThenChargesAtThem()
        {
            Ground();
            // 60 away, inside the detection range of 90, and standing still, so the bug revs in
            // place instead of chasing.
            Player(new Vector3(0, 0, 60), Vector3.zero);
            var template = Bug<NewMotobugBehaviour>(1);
            Set(template, "ROStartDelay", 1f);
            GameObject bug = Motobug(template);
            Rigidbody body = bug.GetComponent<Rigidbody>();

            // Half-way through the 1 s ROStartDelay it is revving: Action 3, smoke playing and no
            // velocity.
            EngineHost.RunFor(0.5f);
            Assert.Equal(3, bug.GetComponent<Animator>().GetInteger("Action"));
            Assert.True(bug.GetComponent<ParticleSystem>().isPlaying);
            Assert.Equal(Vector3.zero, body.velocity);
            EngineHost.RunFor(1f);
            Assert.False(bug.GetComponent<ParticleSystem>().isPlaying);
            // By 1.5 s in all, the smoke has stopped and it has charged along +z at over 50,
            // already more than 10 units out.
            Assert.True(body.velocity.z > 50 && bug.transform.position.z > 10);
        }

        [Fact]
        public void MotobugChasesAFastPlayerAndJumpsAtThemWithinRange()
        {
            Ground();
            // Moving at 120 along z and only 2.5 ahead, so the bug chases and is soon within
            // jumping reach.
            Player(new Vector3(0, 0, 2.5f), new Vector3(0, 0, 120));
            var template = Bug<NewMotobugBehaviour>(1);
            // A chase cap of 5 gives the speed check below a known ceiling. JumpDir is the leap,
            // 20 up and 10 forward.
            Set(template, "chaseMaxSpeedOveral", 5f, "JumpDir", new Vector3(0, 20, 10));
            GameObject bug = Motobug(template);
            Animator anim = bug.GetComponent<Animator>();
            Rigidbody body = bug.GetComponent<Rigidbody>();

            EngineHost.RunFor(1.25f);
            Assert.True(anim.GetInteger("Action") == 2 && anim.GetBool("Jump"));
            // When the Jump flag is set it is still on the ground, with no vertical speed and a
            // forward speed within the cap of 5.
            Assert.True(body.velocity.y == 0 && body.velocity.z > 0 && body.velocity.z <= 5);
            EngineHost.RunFor(0.3f);
            Assert.False(anim.GetBool("Jump"));
            // 0.3 s later the flag is cleared and the leap has been applied, with over 15 upward
            // speed and the bug above y 0.5.
            Assert.True(body.velocity.y > 15 && bug.transform.position.y > 0.5f);
        }

        [Fact]
        public void MotobugThatLosesThePlayerIdlesThenPatrolsAroundWhereItLostThem()
        {
            Ground();
            // 80 away, inside detection, and moving fast, so it is chased first.
            PlayerBhysics player = Player(new Vector3(0, 0, 80), new Vector3(0, 0, 120));
            var template = Bug<NewMotobugBehaviour>(1);
            // The two clips are named so the test can tell braking from seeking by the
            // AudioSource's clip name.
            Set(template, "IsFlying", true, "brakeSound", new AudioClip("Brake", 1), "seekSound", new AudioClip("Seek", 1));
            GameObject bug = Motobug(template);
            Animator anim = bug.GetComponent<Animator>();
            AudioSource sound = bug.GetComponent<AudioSource>();
            EngineHost.RunFor(0.8f);

            player.transform.position = new Vector3(0, 0, 500);
            // 500 is beyond the chase range of 200, so in this one frame it loses the player,
            // idles and plays the brake clip.
            EngineHost.RunFrame();
            Vector3 lost = bug.transform.position;
            Assert.True(anim.GetInteger("Action") == 0 && sound.clip.name == "Brake");
            EngineHost.RunFor(2.9f);
            // Braking has carried it far past where it lost the player.
            Assert.True(anim.GetInteger("Action") == 0 && bug.transform.position.z > lost.z + 40);
            // 3.1 s after losing them the idle ends and it patrols (Action 1).
            EngineHost.RunFor(0.2f);
            Assert.Equal(1, anim.GetInteger("Action"));
            EngineHost.RunFor(8f);
            Assert.True(anim.GetInteger("Action") == 0 && sound.clip.name == "Seek");
            // Within 8 s it has gone back near the lost point, less than 15 away, with a patrol
            // range of 10.
            Assert.True(Vector3.Distance(lost, bug.transform.position) < 15);
        }

        [Fact]
        public void HitsKnockOutAMotobugOnlyAtOneHpABataBataAtOnceAndAnEggPawnBackwardsInAShadowTeleport()
        {
            Ground();
            // Action 8 with Shadow_Teleport selected is the state that lets the EggPawn be knocked
            // out below.
            PlayerBhysics player = Player(new Vector3(0, 0, 150), new Vector3(10, -5, 0));
            player.Resources.Actions.Action = 8;
            player.Resources.Actions.Action08.selectedAction = SpecialAction.Shadow_Teleport;
            var motobug = Bug<NewMotobugBehaviour>(3);
            var bata = Bug<BataBataBehaviour>(30);
            // An explosion time of 0.5 s falls between the loop's checks at 0.4 s and at 0.7 s
            // after the knock-out.
            Set(motobug, "explosionTime", 0.5f);
            Set(bata, "explosionTime", 0.5f);
            // All three are about 150 from the player. That is beyond the 90 detection range and
            // the EggPawn's aiming range of 50, so none of them reacts before it is hit.
            EnemySpawner[] spawners = { Spawn<NewMotobugBehaviourController>(motobug, new Vector3(-20, 0, 0), Ranges), Spawn<BataBataController>(bata, new Vector3(20, 0, 0), Ranges), EggPawn() };
            Frames(2);

            foreach (EnemySpawner spawner in spawners)
            {
                GameObject enemy = spawner.Enemyed;
                // Only the Motobug, at 3 HP, is shot first, to show a hit that does not knock it
                // out.
                if (spawner == spawners[0])
                {
                    // A shot's hit is read in its own frame only: the "Hit" trigger isn't set again.
                    Shot(enemy.transform.position + new Vector3(0, 1, -1.9f));
                    // The shot starts 1.9 behind the hit sphere's centre, one unit up, and moves
                    // at 30 a second, or 0.5 a frame. It reaches the radius-1 sphere in about two
                    // frames, and the loop allows up to five.
                    for (int i = 0; i < 5 && enemy.GetComponent<EnemyHealth>().HP == 3; i++) Frames(1);
                    Assert.True(enemy.GetComponent<EnemyHealth>().HP == 2 && enemy.GetComponent<Animator>().GetBool("Hit"));
                    enemy.GetComponent<Animator>().ResetTrigger("Hit");
                    Frames(1);
                    Assert.False(enemy.GetComponent<Animator>().GetBool("Hit"));
                    // Action 4 is the knocked-out state checked below. At 2 HP it hasn't been
                    // entered, and the hit sphere stays on.
                    Assert.NotEqual(4, enemy.GetComponent<Animator>().GetInteger("Action"));
                    Assert.True(enemy.GetComponent<SphereCollider>().enabled);
                }
                // One point of damage leaves the Motobug at 1 HP, the BataBata at 29 of 30 and the
                // EggPawn at 2 of 3. Each is then knocked out.
                enemy.GetComponent<EnemyHealth>().DealDamage(1);
                EngineHost.RunFrame();
                Assert.Equal(4, enemy.GetComponent<Animator>().GetInteger("Action"));
                // The knock-back is 12 sideways and 15 up. The EggPawn alone goes the other way on
                // x.
                Assert.Equal(new Vector3(spawner == spawners[2] ? -12 : 12, 15, 0), enemy.GetComponent<Rigidbody>().velocity);
                // A knocked-out enemy can no longer be hit or homed on.
                Assert.False(enemy.GetComponent<SphereCollider>().enabled || enemy.GetComponent<HomingTargetHolder>().enabled);
                EngineHost.RunFor(0.4f);
                Assert.True(enemy != null);
                EngineHost.RunFor(0.3f);
                // The copy is deactivated rather than destroyed, and its spawner's spawned flag is
                // cleared.
                Assert.True(!enemy.activeSelf && !spawner.spawned);
            }
        }

        [Fact]
        public void SpringLaunchesAMotobugFromItsLaunchPointAlongItsUp()
        {
            Ground();
            PlayerBhysics player = Player(new Vector3(0, 0, 150), Vector3.zero);
            var spring = new GameObject("Spring") { tag = "Spring" };
            // Turned 30° about x, the spring's up becomes (0, cos 30°, sin 30°), about (0, 0.866,
            // 0.5).
            spring.transform.rotation = Quaternion.Euler(30, 0, 0);
            spring.AddComponent<BoxCollider>().isTrigger = true;
            // A force of 100 gives 0.9 × 100 = 90 as the target, and 95% of that is the 85.5
            // expected below.
            spring.AddComponent<Spring_Proprieties>().SpringForce = 100;
            spring.AddComponent<AudioSource>().clip = new AudioClip("Boing", 1);
            Transform launch = Child(spring, "Launch").transform;
            launch.localPosition = new Vector3(0, 5, 0);
            // The spawner at the origin sits inside the spring's trigger box, so the bug meets the
            // spring on its first frame.
            GameObject bug = Motobug(Bug<NewMotobugBehaviour>(1));

            EngineHost.RunFrame();
            // The spring moves the bug to its Launch child, 5 along the spring's up, and plays its
            // clip.
            Assert.Equal(launch.position, bug.transform.position);
            Assert.True(spring.GetComponent<AudioSource>().isPlaying);
            // 95% of the way to 0.9 of the force along the spring's up, then one step of falling.
            Vector3 expected = spring.transform.up * 85.5f + player.Gravity * 0.75f;
            Assert.True(Vector3.Distance(expected, bug.GetComponent<Rigidbody>().velocity) < 1e-3f);
        }

        [Fact]
        public void BataBataFloatsInWaterThenLeapsOutAfterAFastPlayerWithASplash()
        {
            var water = new GameObject("Water") { tag = "Water" };
            water.transform.position = new Vector3(0, -10, 0);
            BoxCollider volume = water.AddComponent<BoxCollider>();
            // The trigger spans x and z from -20 to 20 and y from -20 to 0. The spawn point at y
            // -3 is inside it.
            volume.size = new Vector3(40, 20, 40);
            volume.isTrigger = true;
            water.AddComponent<WaterCollider>().Splash = new GameObject("Splash");
            var shore = new GameObject("Shore");
            // A small block with its top at y 0, under the player at z 30, for the bata to leap
            // toward.
            shore.transform.position = new Vector3(0, -0.5f, 30);
            shore.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
            Player(new Vector3(0, 0, 30), new Vector3(0, 0, 120));
            var template = Bug<BataBataBehaviour>(1);
            // A jump force of 30 straight up.
            template.JumpForce = new Vector3(0, 30, 0);
            Set(template, "Splash", new AudioClip("Splash", 1));
            var bata = Spawn<BataBataController>(template, new Vector3(0, -3, 0), Ranges).Enemyed.GetComponent<BataBataBehaviour>();
            Rigidbody body = bata.GetComponent<Rigidbody>();
            // Splash copies are found by the name Instantiate gives them.
            Transform[] Splashes() => Object.FindObjectsOfType<Transform>().Where(t => t.name == "Splash(Clone)").ToArray();

            // Two physics steps: the water's Stay, which puts it in water, comes after its Enter.
            EngineHost.RunFrame(0.04f);
            // The first splash is at the spawn point, from the bata entering the water.
            Assert.True(Vector3.Distance(new Vector3(0, -3, 0), Splashes().Single().position) < 0.1f);
            Assert.Equal("Splash", bata.GetComponent<AudioSource>().clip.name);
            EngineHost.RunFor(0.4f);
            Assert.Equal(1, bata.GetComponent<Animator>().GetInteger("Action"));
            // At 0.44 s it is still floating, Action 1, free to rotate and not grounded.
            Assert.False(bata.grounded || body.freezeRotation);
            EngineHost.RunFor(0.2f);
            // By 0.64 s it counts as grounded, with its rotation frozen.
            Assert.True(bata.grounded && body.freezeRotation);

            // Waits up to a second for a second splash, which comes from the leap out.
            for (int i = 0; i < 60 && Splashes().Length < 2; i++) EngineHost.RunFrame();
            Vector3 splash = Splashes()[1].position;
            // That splash is at the water's surface, between y 0 and 1, and more than 5 toward the
            // shore, so the bata has headed for the player.
            Assert.True(splash.y > 0 && splash.y < 1 && splash.z > 5);
            Assert.True(body.velocity.y > 50);
            Assert.False(bata.grounded || body.freezeRotation);
        }

        // A soldier with its gun, shield and spine. Kinematic: it stays where the ground holds it.
        static EnemySpawner EggPawn(params object[] bridge)
        {
            GameObject go = Template("EggPawn", 3);
            go.GetComponent<Rigidbody>().isKinematic = true;
            // This is the pawn's only MeshCollider, which is how the guard test finds the shield.
            Child(Child(go, "Shield"), "Plate").AddComponent<MeshCollider>();
            EggGun gun = Child(go, "Gun").AddComponent<EggGun>();
            var pellet = new GameObject("Pellet");
            // Inactive like the enemy template, so only a copy would run.
            pellet.SetActive(false);
            pellet.AddComponent<Rigidbody>();
            Set(gun, "pellet", pellet.AddComponent<PelletController>(), "muzzleFlash", gun.gameObject.AddComponent<ParticleSystem>());
            EggPawnBehaviour pawn = go.AddComponent<EggPawnBehaviour>();
            pawn.EggGun = gun;
            // The shield is the first child added, index 0. A ray mask of 1 << 8 matches only the
            // ground's layer.
            Set(pawn, "spineTransform", Child(go, "Spine").transform, "HitCollider", go.GetComponent<SphereCollider>(), "Shield", go.transform.GetChild(0).gameObject,
                "rayMask", (LayerMask)(1 << 8), "startFireDelay", 0.3f, "meleeRange", 4f, "meleeTime", 0.5f, "meleeSync", -0.3f, "meleeSound", new AudioClip("Swing", 1));
            // The extra bridge values come first and aimingRange and fireCount follow. The spawn
            // point is one unit up, where the ground holds it.
            return Spawn<EggPawnBehaviourControler>(pawn, new Vector3(0, 1, 0), bridge.Concat(new object[] { "aimingRange", 50f, "fireCount", 1 }).ToArray());
        }

        [Fact]
        public void EggPawnWithInfiniteAmmunitionAimsAndKeepsFiring()
        {
            Ground();
            Player(new Vector3(0, 0, 20), Vector3.zero);
            // With ammunition at -1 the gun keeps firing. It flashes at least 3 times in 1 s with
            // a fireCount of 1, and its count stays at -1.
            GameObject pawn = EggPawn("ammunition", -1).Enemyed;
            EggGun gun = pawn.GetComponent<EggPawnBehaviour>().EggGun;

            EngineHost.RunFor(1f);
            Animator anim = pawn.GetComponent<Animator>();
            Assert.True(anim.GetInteger("Action") == 2 && anim.GetBool("Fire"));
            Assert.True(gun.GetComponent<ParticleSystem>().emittedCount >= 3);
            Assert.Equal(-1, gun.CurrentAmmunition);
        }

        [Fact]
        public void EggPawnSwingsWithItsShieldDownThenGuardsWhileThePlayerAttacks()
        {
            Ground();
            // 3 away, inside the melee range of 4.
            PlayerBhysics player = Player(new Vector3(0, 0, 3), Vector3.zero);
            GameObject pawn = EggPawn("hasShield", true).Enemyed;
            Animator anim = pawn.GetComponent<Animator>();
            MeshCollider shield = pawn.GetComponentInChildren<MeshCollider>();

            EngineHost.RunFor(0.3f);
            // 0.3 s in, inside the 0.5 s meleeTime, it is swinging (Action 3) with its shield
            // collider off.
            Assert.True(anim.GetInteger("Action") == 3 && !shield.enabled);
            Assert.Equal("Swing", pawn.GetComponent<AudioSource>().clip.name);
            // 10 away is outside melee range but inside the aiming range of 50, so it goes back to
            // aiming (Action 2) with its shield up.
            player.transform.position = new Vector3(0, 0, 10);
            EngineHost.RunFor(0.3f);
            Assert.True(anim.GetInteger("Action") == 2 && shield.enabled);
            // While the player's action is 2 the pawn guards (Action 5). It returns to aiming one
            // frame after that action is cleared.
            player.Resources.Actions.Action = 2;
            EngineHost.RunFor(0.5f);
            Assert.Equal(5, anim.GetInteger("Action"));
            player.Resources.Actions.Action = 0;
            EngineHost.RunFrame();
            Assert.Equal(2, anim.GetInteger("Action"));
        }

        [Fact]
        public void EggPawnWandersAroundItsPostWhileThePlayerIsAway()
        {
            Ground();
            Player(new Vector3(0, 0, 200), Vector3.zero);
            // 200 away, far outside its aiming range. A patrolRadious of 20 bounds the wander.
            EggPawnBehaviour pawn = EggPawn("patrolRadious", 20f).Enemyed.GetComponent<EggPawnBehaviour>();
            Set(pawn, "idleTime", 1f, "walkCicle", new AnimationCurve(new Keyframe(0, 1)));
            EngineHost.RunFor(1.5f);
            // By 1.5 s its 1 s idle has ended and its private action value is 1.
            Assert.Equal(1, Get<int>(pawn, "action"));
        }

        [Fact]
        public void BadnikBrakesThenChasesTheSeenPlayerAndPatrolsOnceTheyAreGone()
        {
            Ground();
            PlayerBhysics player = Player(new Vector3(0, 0, 40), Vector3.zero);
            var go = new GameObject("Badnik");
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.useGravity = false;
            Animator anim = go.AddComponent<Animator>();
            // The controller gets its animator through AniController. The player, 40 away, is
            // inside the AttackRange of 50.
            Set(go.AddComponent<BadnikController>(), "AniController", anim, "AttackRange", 50f, "ChaseSpeed", 30f, "RotationSpeed", 5f, "IdleTimer", 1f, "PatrolRadius", 20f, "PatrolSpeed", 10f);

            EngineHost.RunFor(0.3f);
            // For the first 0.3 s it brakes: Actions is 2 and there is no velocity.
            Assert.Equal(2, anim.GetInteger("Actions"));
            Assert.Equal(Vector3.zero, body.velocity);
            EngineHost.RunFor(0.7f);
            // By 1 s it is chasing along +z at more than 20 but no more than the ChaseSpeed of 30.
            Assert.True(body.velocity.z > 20 && body.velocity.z <= 30);
            EngineHost.RunFor(0.8f);
            player.transform.position = new Vector3(0, 0, 500);
            EngineHost.RunFor(0.1f);
            // Moved to 500 and out of range, the player is lost, and within 0.1 s the badnik idles
            // (Actions 0).
            Assert.Equal(0, anim.GetInteger("Actions"));
            Vector3 lost = go.transform.position;
            // Patrols after IdleTimer; a waypoint already within 10 units idles it again at once.
            int frames = 0;
            while (anim.GetInteger("Actions") != 1 && frames++ < 300) EngineHost.RunFrame();
            // An IdleTimer of 1 s is 60 frames of 1/60 s. Up to 6 of those frames have already
            // run, so patrolling starts after at least 54. A repeated idle only stretches this.
            Assert.InRange(frames, 54, 299);
            EngineHost.RunFor(2f);
            // It chased past z 25 before losing the player, and patrolling keeps it within the
            // PatrolRadius of 20 of that point.
            Assert.True(lost.z > 25 && Vector3.Distance(lost, go.transform.position) < 20);
        }
    }
}
