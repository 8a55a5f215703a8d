/*
 * Checks the guns, turrets, aerial and special enemies, and hazards, one component at a time. Each
 * is built by hand with its private fields set as a scene would set them. Bullet, pellet and
 * explosion templates are active objects under an inactive shelf, so only their Instantiate copies
 * run, and Copies finds those copies by their "(Clone)" name. The player sits on layer 9 with a
 * kinematic body, and Objects_Interaction holds five rings, so a hit shows as RingAmount falling
 * to 0. Tests then run frames or seconds and check copies, velocities, positions, animator values
 * and enabled flags.
 */
using System.Linq;
using SplineMesh;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J48-J56, J59, J61, J69: guns, turrets, the aerial and special enemies, hazards.</summary>
    public class HazardTests : GameTest
    {
        static GameObject At(string name, Vector3 position, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            // Parenting comes first, so the position is set in world space whatever the parent is,
            // and activation comes last.
            go.transform.SetParent(parent);
            go.transform.position = position;
            go.SetActive(active);
            return go;
        }

        // Active, but on an inactive shelf so only its copies run.
        static GameObject Prefab(string name)
        {
            // Each prefab gets its own shelf, inactive at the origin.
            var go = At(name, Vector3.zero, At("Shelf", Vector3.zero, null, false).transform);
            go.AddComponent<Rigidbody>().useGravity = false;
            return go;
        }

        static void Run(float seconds)
        {
            EngineHost.RunFor(seconds);
        }

        // A prefab's live copies, by body.
        static Rigidbody[] Copies(string name)
        {
            // The template keeps its plain name, so only copies are counted.
            return Object.FindObjectsOfType<Rigidbody>().Where(b => b.name == name + "(Clone)").ToArray();
        }

        // On layer 9; its body reports a velocity but stays put; five rings soak a hit.
        static PlayerBhysics Player(Vector3 position, Vector3 velocity = default(Vector3))
        {
            GameObject go = At("Player", position);
            go.tag = "Player";
            go.layer = 9;
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.velocity = velocity;
            go.AddComponent<CapsuleCollider>().center = Vector3.up;
            go.AddComponent<Objects_Interaction>();
            // RingAmount is static. The base class restores it before each test, and here it
            // becomes 5, so one hit empties it.
            Objects_Interaction.RingAmount = 5;
            return go.AddComponent<PlayerBhysics>();
        }

        // Top at y 0, on layer 8.
        static void Ground()
        {
            GameObject ground = At("Ground", new Vector3(0, -0.5f, 0));
            ground.layer = 8;
            ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 2000);
        }

        static EggGun Gun(Vector3 position, Transform target, object pellet, params object[] fields)
        {
            EggGun gun = At("Gun", position).AddComponent<EggGun>();
            gun.target = target;
            // A PelletController goes into pellet, and any other pellet type into pelletpredition.
            Set(gun, "pelletSpeed", 50f, pellet is PelletController ? "pellet" : "pelletpredition", pellet, "muzzleFlash", gun.gameObject.AddComponent<ParticleSystem>());
            // The extra fields are set afterwards, so they can override the pellet speed of 50.
            Set(gun, fields);
            return gun;
        }

        static T Pellet<T>(int layers) where T : MonoBehaviour
        {
            T pellet = Prefab("Pellet").AddComponent<T>();
            // The layers value is a bitmask: 1 << 9 lets the pellet hit the player's layer, and 0
            // matches no layer.
            Set(pellet, "layermask", (LayerMask)layers, "explosion", Prefab("Boom"));
            return pellet;
        }

        static GameObject Firepoint(Vector3 position, Transform parent)
        {
            GameObject go = At("Firepos", position, parent);
            go.AddComponent<AudioSource>().clip = new AudioClip("Shot", 1);
            return go;
        }

        [Fact]
        public void GunFiresAtItsRateWhileItHasAmmoAndItsPelletHits()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, 20));
            // Two rounds, with 0.5 s between shots.
            EggGun gun = Gun(Vector3.zero, player.transform, Pellet<PelletController>(1 << 9), "Ammunition", 2, "fireRate", 0.5f);
            Frames(1);
            Assert.True(gun.GunTrigger());
            // A second trigger in the same frame is refused.
            Assert.False(gun.GunTrigger());
            Rigidbody pellet = Copies("Pellet").Single();
            // The pellet leaves at the speed of 50 along (0, 1, 20), toward a point one unit above
            // the player's origin.
            Assert.True((pellet.velocity - new Vector3(0, 1, 20).normalized * 50).magnitude < 1e-3f);
            Assert.True(gun.CurrentAmmunition == 1 && gun.GetComponent<ParticleSystem>().emittedCount == 1);
            Run(0.5f);
            // At 50 a second the pellet covers the 20 to the player in 0.4 s. It is destroyed, all
            // five rings are gone and one explosion copy exists.
            Assert.True(pellet == null && Objects_Interaction.RingAmount == 0 && Copies("Boom").Length == 1);
            Assert.True(gun.GunTrigger());
            Run(0.6f);
            // Both rounds are spent, so it won't fire however long the wait.
            Assert.False(gun.GunTrigger());
        }

        [Fact]
        public void HomingPelletsTurnAndThePredictiveOneLeadsAGroundedTarget()
        {
            Ground();
            PlayerBhysics runner = Player(new Vector3(0, 0, 40), new Vector3(100, 0, 0));
            // With a homingLifeTime of 0.3 s, the plain pellet turns toward the mark at (30, 1,
            // 20) only briefly and then flies straight.
            EggGun plain = Gun(Vector3.up, At("Mark", new Vector3(30, 1, 20)).transform, Pellet<PelletController>(0), "TargetLerp", 0f, "isHomingProjectile", true, "turningSpeed", 20f, "homingLifeTime", 0.3f);
            // The predictive pellet gets no target transform, only the runner, who reports 100 a
            // second along x.
            EggGun predict = Gun(Vector3.up, null, Pellet<PelletControllerPredict>(0), "isHomingProjectile", true, "turningSpeed", 20f, "PlayerTarget", runner);
            Frames(1);
            plain.GunTrigger();
            predict.GunTrigger();
            Rigidbody[] bodies = Copies("Pellet");
            Run(0.4f);
            Vector3 after = bodies[0].velocity;
            // By 0.4 s both have turned toward +x and kept their speed above 45 and no more than
            // 50.
            Assert.All(bodies, b => Assert.True(b.velocity.x > 5 && b.velocity.magnitude > 45 && b.velocity.magnitude <= 50));
            Run(0.1f);
            // The plain pellet's homing time is over, so its velocity no longer changes.
            Assert.Equal(after, bodies[0].velocity);
            // Off the ground it aims straight at the player.
            runner.transform.position = new Vector3(0, 10, 40);
            // The new shot is the last copy found.
            predict.GunTrigger();
            Rigidbody direct = Copies("Pellet").Last();
            Run(0.2f);
            // Straight from (0, 1, 0) to the player at (0, 10, 40) means no x component and a
            // climb.
            Assert.True(Mathf.Abs(direct.velocity.x) < 1e-3f && direct.velocity.y > 0);
        }

        [Fact]
        public void ThePredictivePelletCatchesARunnerNearlyAsFastAsItself()
        {
            Ground();
            Vector3 run = new Vector3(65, 0, 0);
            PlayerBhysics runner = Player(new Vector3(0, 0, 40), run);
            // A pelletSpeed of 70 overrides the 50, and the runner does 65. The pellet homes for
            // up to 5 s.
            EggGun gun = Gun(Vector3.up, null, Pellet<PelletControllerPredict>(1 << 9), "pelletSpeed", 70f, "isHomingProjectile", true, "turningSpeed", 20f, "homingLifeTime", 5f, "PlayerTarget", runner);
            Frames(1);
            gun.GunTrigger();
            for (int frame = 0; frame < 300 && Objects_Interaction.RingAmount > 0; frame++)
            {
                // The runner's body is kinematic, so the test moves it by one 1/60 s frame of 65 a
                // second itself.
                runner.transform.position += run / 60;
                Frames(1);
            }
            // The loop stops early once the rings are gone, and it allows at most 300 frames, or 5
            // s.
            Assert.Equal(0, Objects_Interaction.RingAmount);
        }

        [Fact]
        public void TurretBurstsAtThePlayerUntilItsFuseBlows()
        {
            Player(new Vector3(30, 0, 40));
            EggTurretController turret = At("Turret", Vector3.zero).AddComponent<EggTurretController>();
            GameObject body = At("Body", Vector3.zero, turret.transform), fire = Firepoint(Vector3.up, turret.transform);
            // Bursts of 3 shots 0.2 s apart, a 1 s reload and bullets at 50, from a fire point one
            // unit up.
            Set(turret, "Firepos", fire, "body", body, "turret", At("Gun", Vector3.up, body.transform), "smoke", At("Smoke", Vector3.zero, null, false),
                "muzzles", new[] { fire.AddComponent<ParticleSystem>() }, "bullet", Prefab("Bullet"), "turretRange", 100f, "MinAngle", -30f, "MaxAngle", 30f,
                "BulletSpeed", 50f, "reloadTime", 1f, "brustFireCount", 3f, "brustFireInterval", 0.2f, "damping", 2f);
            GameObject fuse = At("Fuse", new Vector3(0, 0, 10));
            Animator fuseAnim = fuse.AddComponent<Animator>();
            BoxCollider spring = fuse.AddComponent<BoxCollider>();
            FuseDamage damage = fuse.AddComponent<FuseDamage>();
            Set(damage, "animationState", "Blown", "enemies", new[] { turret.gameObject });
            Run(0.5f);
            // The first burst's three bullets add up to 150 straight down.
            Assert.Equal(new Vector3(0, -150, 0), Copies("Bullet").Aggregate(Vector3.zero, (v, b) => v + b.velocity));
            // Three muzzle flashes and the shot clip playing, and the body has turned toward the
            // player on +x.
            Assert.True(turret.muzzles[0].emittedCount == 3 && fire.GetComponent<AudioSource>().isPlaying && body.transform.forward.x > 0.1f);
            Run(1f);
            // Still three at 1.5 s: the next burst hasn't started.
            Assert.Equal(3, Copies("Bullet").Length);
            Run(0.2f);
            // By 1.7 s the next burst has fired its first bullet.
            Assert.Equal(4, Copies("Bullet").Length);
            // Putting the fuse's animator in its Blown state makes FuseDamage act.
            fuseAnim.SetState("Blown", 0f);
            Frames(2);
            // It flags itself triggered and disables its box and itself. It also disables the
            // turret in its enemies list and shows that turret's smoke.
            Assert.True(damage.triggrered && !spring.enabled && !damage.enabled && turret.smoke.activeSelf && !turret.enabled);
        }

        [Fact]
        public void ShooterBurstsAndLauncherDropsBombsInRange()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, 40));
            GameObject go = At("Shooter", Vector3.zero);
            EggShooterCont shooter = go.AddComponent<EggShooterCont>();
            go.AddComponent<AudioSource>().clip = new AudioClip("Voice", 1);
            GameObject[] fire = { Firepoint(new Vector3(-1, 2, 0), go.transform), Firepoint(new Vector3(1, 2, 0), go.transform) };
            // Two fire points, each with an inactive muzzle child that shows when it fires.
            Set(shooter, "Skin", go.AddComponent<Animator>(), "Firepos", fire, "Muzzles", fire.Select(f => At("Muzzle", Vector3.zero, f.transform, false)).ToArray(),
                "turret", new[] { go }, "body", go, "bullet", Pellet<PelletController>(0).gameObject, "speed", 40f,
                "turretRange", 100f, "brustFireCount", 2f, "brustFireInterval", 0.2f, "GunsFireInterval", 0.1f, "reloadTime", 0.5f);
            Run(0.75f);
            // At 0.75 s there are no pellets yet, but shooting has begun: StartShooting is set and
            // the voice plays.
            Assert.True(Copies("Pellet").Length == 0 && shooter.Skin.GetBool("StartShooting") && go.GetComponent<AudioSource>().isPlaying);
            Run(0.2f);
            // By 0.95 s each gun has fired one pellet, at 40 along +z, with its muzzle shown.
            Assert.True(shooter.Muzzles.All(m => m.activeSelf) && Copies("Pellet").Length == 2);
            Assert.All(Copies("Pellet"), b => Assert.True(b.GetComponent<PelletController>().speed == 40 && b.velocity.z > 39));
            Run(0.9f);
            // A burst of 2 from each gun gives 4 pellets, and then StopShooting is set.
            Assert.True(Copies("Pellet").Length == 4 && shooter.Skin.GetBool("StopShooting"));
            // The reload runs from the end of the burst: the next one waits its reaction time too.
            Run(1f);
            Assert.Equal(4, Copies("Pellet").Length);
            Run(0.4f);
            Assert.Equal(6, Copies("Pellet").Length);
            BombLauncher launcher = At("Launcher", new Vector3(0, 10, 80)).AddComponent<BombLauncher>();
            // Ten up at z 80 with a range of 30. The player at z 40 is about 41.2 away, outside
            // range, until it moves to z 60, about 22.4 away.
            Set(launcher, "Firepos", new[] { Firepoint(new Vector3(0, 10, 80), null), Firepoint(new Vector3(2, 10, 80), null) }, "bullet", Prefab("Bomb"),
                "range", 30f, "speed", 30f, "reloadTime", 1f);
            Run(0.2f);
            Assert.Empty(Copies("Bomb"));
            player.transform.position = new Vector3(0, 0, 60);
            Run(0.5f);
            // Two bombs at 30 straight down add up to 60 downward.
            Assert.Equal(new Vector3(0, -60, 0), Copies("Bomb").Aggregate(Vector3.zero, (v, b) => v + b.velocity));
            Run(0.6f);
            // With a 1 s reload, a second pair has dropped by 1.1 s.
            Assert.Equal(4, Copies("Bomb").Length);
        }

        [Fact]
        public void RexonWatchesThePlayerAndShootsBeyondMinRange()
        {
            PlayerBhysics player = Player(new Vector3(10, 0, 10));
            GameObject go = At("Rexon", Vector3.zero);
            RexonController rexon = go.AddComponent<RexonController>();
            Transform head = At("Head", new Vector3(0, 5, 0), go.transform).transform;
            Transform neck = At("Neck", Vector3.up, go.transform).transform;
            rexon.Gun = Gun(new Vector3(0, 5, 0), null, Pellet<PelletController>(0), "fireRate", 10f);
            // The ray mask matches only the player's layer.
            Set(rexon, "Head", head, "neck", new[] { neck }, "neckBase", go.transform, "neckRotationSpeed", 2f, "rayMask", (LayerMask)(1 << 9));
            Run(1f);
            Assert.Empty(Copies("Pellet"));
            // 1 s with the player nearby turns the head and neck toward +x, but no pellet is
            // fired.
            Assert.True(head.forward.x > 0.3f && neck.forward.x > 0);
            player.transform.position = new Vector3(50, 0, 50);
            Run(0.1f);
            // Once the player is far enough, the shot leaves the head at y 5 along (1, -0.08, 1),
            // slightly downward toward the player.
            Assert.True(Vector3.Dot(Copies("Pellet").Single().velocity.normalized, new Vector3(1, -0.08f, 1).normalized) > 0.999f);
        }

        [Fact]
        public void OrbinautSpinsBoostsAndSlidesToANearPlayer()
        {
            Player(new Vector3(20, 5, 0));
            // Built inactive and activated only after its fields are set, so it starts with them.
            GameObject go = At("Orbinaut", Vector3.zero, null, false);
            go.AddComponent<AudioSource>().clip = new AudioClip("Voice", 1);
            OrbinautControl orb = go.AddComponent<OrbinautControl>();
            orb.SpikePool = At("Pool", Vector3.zero, go.transform);
            Transform spike = At("Spike", new Vector3(2, 0, 0), orb.SpikePool.transform).transform;
            // A spin of 90° a second about y comes to about 45° after 0.5 s.
            Set(orb, "RotateSpeed", new Vector3(0, 90, 0), "RandomRange", new Vector2(1, 1), "step", 4f);
            go.SetActive(true);
            Run(0.5f);
            Assert.InRange(orb.SpikePool.transform.localEulerAngles.y, 40f, 50f);
            Run(1f);
            // By 1.5 s it has boosted: the spin is 270, the spike is pushed out past 2.05 and the
            // voice plays.
            Assert.True(orb.RotateSpeed.y == 270 && spike.localPosition.x > 2.05f && go.GetComponent<AudioSource>().isPlaying);
            Run(0.9f);
            Assert.True(orb.RotateSpeed.y == 90 && Mathf.Abs(spike.localPosition.x - 2) < 0.02f);
            // It is back to 90 with its spike at 2. It slid along x toward the player at x 20,
            // stopping between 9 and 10, and stayed at y 0 though the player is 5 up.
            Assert.True(go.transform.position.y == 0 && go.transform.position.x > 9 && go.transform.position.x < 10);
        }

        [Fact]
        public void UniUniReleasesHomingSpikesThenBacksOff()
        {
            // A sphere of radius 3 on the player gives the spikes something to hit.
            Player(new Vector3(0, 0, 25)).gameObject.AddComponent<SphereCollider>().radius = 3;
            GameObject go = At("UniUni", Vector3.zero);
            UniUniControl uni = go.AddComponent<UniUniControl>();
            uni.SpikePool = At("Pool", Vector3.zero, go.transform);
            GameObject spike = At("Spike", new Vector3(0, 0, 1), uni.SpikePool.transform);
            spike.AddComponent<Rigidbody>().useGravity = false;
            spike.AddComponent<AudioSource>();
            FlyingSpike flying = spike.AddComponent<FlyingSpike>();
            // Disabled until the UniUni releases it.
            flying.enabled = false;
            Set(flying, "speed", 30f, "damping", 10f, "hellfireDist", 4f, "explosion", Prefab("Boom"), "CollidableLayers", (LayerMask)(1 << 9));
            // The copies come from the disabled spike, so they start disabled too.
            uni.Spikes = new[] { spike.transform, Object.Instantiate(spike.transform, uni.SpikePool.transform), Object.Instantiate(spike.transform, uni.SpikePool.transform) };
            Set(uni, "FireRatio", 1f, "step", 2f);
            Frames(2);
            // Within two frames the first spike is released, enabled and unparented, while the
            // second is still held.
            Assert.True(flying.enabled && spike.transform.parent == null && !uni.Spikes[1].GetComponent<FlyingSpike>().enabled);
            Run(0.5f);
            // The spike flies at over 20 toward the player, and the UniUni has moved more than 0.9
            // toward them.
            Assert.True(spike.GetComponent<Rigidbody>().velocity.z > 20 && go.transform.position.z > 0.9f);
            Run(0.6f);
            // The spike hit before z 25 and exploded once, and the next spike has been released.
            Assert.True(spike == null && Copies("Boom").Length == 1 && uni.Spikes[1].GetComponent<FlyingSpike>().enabled);
            Assert.True(Copies("Boom")[0].transform.position.z < 25);
            float closest = go.transform.position.z;
            Run(0.5f);
            // Afterwards the UniUni moves back along z.
            Assert.True(go.transform.position.z < closest);
            // One that stops steering with nothing to hit blows up once, 4 s later.
            GameObject late = At("Late", new Vector3(10, 0, 25));
            late.AddComponent<Rigidbody>().useGravity = false;
            late.AddComponent<AudioSource>();
            // 10 from the player, inside a hellfireDist of 40.
            Set(late.AddComponent<FlyingSpike>(), "hellfireDist", 40f, "explosion", Prefab("Blast"));
            // 90 frames of 0.05 s run 4.5 s, past the 4 s.
            Frames(90, 0.05f);
            Assert.True(late == null && Copies("Blast").Length == 1);
        }

        // A needle patrolling a path along x, 50 up, over the ground.
        static NeedleNoseBehaviour Needle(PlayerBhysics player)
        {
            Ground();
            player.Resources.CharacterAnimator = player.gameObject.AddComponent<Animator>();
            Spline path = At("Path", new Vector3(0, 50, 0)).AddComponent<Spline>();
            path.nodes.Add(new SplineNode(Vector3.zero));
            path.nodes.Add(new SplineNode(new Vector3(300, 0, 0)));
            GameObject go = At("Needle", new Vector3(0, 50, 0));
            go.AddComponent<Rigidbody>().useGravity = false;
            NeedleNoseBehaviour needle = go.AddComponent<NeedleNoseBehaviour>();
            // Ground detection uses layer 8 only.
            Set(needle, "PatrolingPath", path, "BaliscticSmoke", go.AddComponent<ParticleSystem>(), "GroundDetection", (LayerMask)(1 << 8));
            return needle;
        }

        [Fact]
        public void NeedleNosePatrolsThenDivesAndSticksInTheGround()
        {
            // The player is at z 400, well off the path.
            PlayerBhysics player = Player(new Vector3(0, 0, 400));
            NeedleNoseBehaviour needle = Needle(player);
            Run(1f);
            // Patrolling along the path moves it about 50 along x in 1 s, facing +x without smoke.
            Assert.InRange(needle.transform.position.x, 40f, 60f);
            Assert.True(needle.transform.forward.x > 0.99f && !needle.BaliscticSmoke.isPlaying);
            player.transform.position = new Vector3(100, 0, 100);
            Run(0.5f);
            // With the player near the path it dives with smoke, at over 50.
            Assert.True(needle.BaliscticSmoke.isPlaying && needle.GetComponent<Rigidbody>().velocity.magnitude > 50);
            Run(3f);
            Assert.True(needle.GetComponent<Rigidbody>().velocity == Vector3.zero && needle.transform.forward.y <= -0.44f);
            // It ends stopped in the ground at y 0, nose down.
            Assert.Equal(0f, needle.transform.position.y, 3);
        }

        // L7: the lead took v²/(s²/2), not v/s; past ~113 u/s it was NaN and the needle flew to world forward.
        [Fact]
        public void NeedleNoseLeadsAFastCrossingPlayer()
        {
            NeedleNoseBehaviour needle = Needle(Player(new Vector3(0, 0, 150), new Vector3(130, 0, 0)));
            Run(0.5f);
            // The player crosses at 130 along x, and within 0.5 s the needle points well toward
            // +x.
            Assert.True(needle.transform.forward.x > 0.3f);
        }

        [Fact]
        public void SandWormRoamsWithItsBodyInTow()
        {
            GameObject go = At("Worm", Vector3.zero);
            E_SandWorm_Control worm = go.AddComponent<E_SandWorm_Control>();
            Set(worm, "Head", At("Head", Vector3.up, go.transform), "Body", Prefab("Segment"), "Lenght", 3, "Speed", 10f,
                "SpeedCurve", new AnimationCurve(new Keyframe(0, 1)), "WPCompradious", 2f, "TurnRadious", 5f);
            // A timeScale of 0 freezes movement, so these frames only lay out the body.
            Time.timeScale = 0;
            Frames(3);
            // Length 3 gives four parts. The head is 1 up and the segments sit 1.5 apart behind it
            // along -z, so z + y gives 1, -1.5, -3 and -4.5.
            Assert.Equal(new[] { 1f, -1.5f, -3f, -4.5f }, worm.BodyParts.Select(b => b.position.z + b.position.y));
            Time.timeScale = 1;
            Run(4f);
            // After 4 s it has a patrol waypoint on the ground, within 10 of the origin.
            Assert.True(worm.patrolWP != Vector3.zero && worm.patrolWP.y == 0 && worm.patrolWP.magnitude <= 10);
            // The first segment follows the head within 3.
            Assert.True(Vector3.Distance(worm.BodyParts[0].position, worm.BodyParts[1].position) < 3);
            // A curve at 0 stops the worm, and its segments hold their places.
            worm.SpeedCurve = new AnimationCurve(new Keyframe(0, 0));
            // The tail before the two frames, to compare after.
            Vector3 tail = worm.BodyParts[3].position;
            Frames(2);
            Assert.Equal(tail, worm.BodyParts[3].position);
        }

        // L8: the blink took 80% of the absolute detonation time, so late bombs blinked fast at once.
        [Fact]
        public void BombBlinksSlowThenFastAndExplodes()
        {
            // One 20 s frame first puts the game clock well past zero before the bomb exists.
            Frames(1, 20f);
            GameObject boom = Prefab("Boom");
            boom.AddComponent<SphereCollider>();
            Set(boom.AddComponent<ParticleRemoverAndDamage>(), "DisableSphereTriggerAt", 0.5f, "DestroyParticleAt", 1f);
            BombControl bomb = At("Bomb", Vector3.zero).AddComponent<BombControl>();
            Set(bomb, "Blink", At("Blink", Vector3.zero, bomb.transform), "Explosion", boom, "FuseTime", 2f, "BlinkingTime", 0.5f);
            int Flashes(int frames)
            {
                int n = 0;
                for (int i = 0; i < frames; i++)
                {
                    bool was = bomb.Blink.activeSelf;
                    Frames(1);
                    if (was && !bomb.Blink.activeSelf) n++;
                }
                return n;
            }
            // The first 90 frames, 1.5 s of the 2 s fuse, blink slowly: three flashes.
            Assert.Equal(3, Flashes(90));
            // The last 30 frames, the 0.5 s BlinkingTime, give at least as many, and the bomb
            // still exists.
            Assert.True(Flashes(30) >= 3 && bomb != null);
            // Ten more frames pass the 2 s fuse. The bomb is gone and its explosion copy's sphere
            // is on.
            Frames(10);
            SphereCollider hitbox = Copies("Boom").Single().GetComponent<SphereCollider>();
            Assert.True(bomb == null && hitbox.enabled);
            // By 0.6 s the sphere trigger is off, from DisableSphereTriggerAt at 0.5.
            Run(0.6f);
            Assert.False(hitbox.enabled);
            // By 1.1 s the copy is removed, from DestroyParticleAt at 1.
            Run(0.5f);
            Assert.True(hitbox == null);
            Player(new Vector3(0, 0, 4));
            BombControl mine = At("Mine", Vector3.zero).AddComponent<BombControl>();
            // The fuse is 100 s, but the player is 4 away, inside a ProximityDetection of 5, so
            // the mine goes off within three frames.
            Set(mine, "Explosion", boom, "FuseTime", 100f, "ProximityFuse", true, "ProximityDetection", 5f);
            Frames(3);
            Assert.True(mine == null);
        }

        [Fact]
        public void SpawnerFiresOnceWhenThePlayerComesNear()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, 200));
            ProjectileSpawner spawner = At("Spawner", new Vector3(0, 10, 0)).AddComponent<ProjectileSpawner>();
            spawner.Projectile = Pellet<PelletController>(0);
            Frames(5);
            // With the player 200 away, nothing is fired.
            Assert.Empty(Copies("Pellet"));
            player.transform.position = new Vector3(0, 0, 100);
            // At 100 away it fires in the next frame.
            Frames(1);
            PelletController shot = Copies("Pellet").Single().GetComponent<PelletController>();
            Vector3 at = shot.transform.position;
            // The shot starts at the spawner's height of 10, within 30 sideways and not straight
            // below it.
            Assert.True(at.y == 10 && new Vector2(at.x, at.z).magnitude <= 30 && at.x != 0);
            // It has a speed of 20 and targets the player, but it first drops straight down at 20.
            Assert.True(shot.speed == 20 && shot.target == player.transform && shot.GetComponent<Rigidbody>().velocity == new Vector3(0, -20, 0));
            Frames(5);
            // It fires only once, however long the player stays near.
            Assert.Single(Copies("Pellet"));
        }

        [Fact]
        public void LaserStopsAtWhatItHits()
        {
            Ground();
            GameObject go = At("Laser", new Vector3(0, 12, 0));
            // Its own box sits on the Ignore Raycast layer.
            go.layer = 2;
            LineRenderer line = go.AddComponent<LineRenderer>();
            BoxCollider box = go.AddComponent<BoxCollider>();
            Transform end = At("End", go.transform.position, go.transform).transform;
            Set(go.AddComponent<TonberLaser>(), "LaserEndEffect", end);
            Frames(1);
            // Pointing straight down from y 12, the ray meets the ground's top 12 below. The end
            // effect sits there, and the box is stretched over the beam with its centre at -6.
            Assert.True(line.GetPosition(1) == new Vector3(0, -12, 0) && end.localPosition == new Vector3(0, -12, 0));
            Assert.True(box.center == new Vector3(0, -6, 0) && box.size == new Vector3(1, 12, 1));
            go.transform.position = new Vector3(0, 50, 0);
            Frames(1);
            // From y 50 nothing lies within 30. The line runs 30 down, the end effect goes back to
            // the origin and the box keeps its last size.
            Assert.True(line.GetPosition(1) == new Vector3(0, -30, 0) && end.localPosition == Vector3.zero && box.size == new Vector3(1, 12, 1));
            // Tilted 60°, it meets the ground 24 along its own down, 20.8 to the side.
            go.transform.position = new Vector3(0, 12, 0);
            // Down at 60° from vertical: 12 / cos 60° = 24 along the beam, and 24 × sin 60° ≈
            // 20.785 to the side.
            go.transform.rotation = Quaternion.Euler(0, 0, 60);
            Frames(1);
            Assert.True(Vector3.Distance(line.GetPosition(1), new Vector3(0, -24, 0)) < 1e-3f && Vector3.Distance(end.position, new Vector3(20.785f, 0, 0)) < 1e-3f);
        }

        [Fact]
        public void TouchedPlatformDropsAndShatters()
        {
            GameObject go = At("Platform", Vector3.zero);
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.isKinematic = true;
            go.AddComponent<BoxCollider>().isTrigger = true;
            AudioSource sound = go.AddComponent<AudioSource>();
            sound.clip = new AudioClip("Creak", 5);
            gr_touchfall fall = go.AddComponent<gr_touchfall>();
            Set(fall, "statLight", At("Light", Vector3.zero, go.transform), "redlight", new Material(), "gib", Prefab("Gib"), "Explosion", Prefab("Boom"),
                "breakclip", new AudioClip("Break", 1), "gibCount", 4, "gibDistance", 2f, "delay", 0.5f, "minimumBreakSpeed", 10f);
            fall.statLight.AddComponent<Renderer>();
            Frames(1);
            // A collider placed inside its trigger counts as the touch.
            At("Foot", Vector3.zero).AddComponent<SphereCollider>();
            Run(0.4f);
            // At 0.4 s it is still held.
            Assert.True(body.isKinematic);
            Run(0.2f);
            // By 0.6 s it drops, creaks and turns its light red.
            Assert.True(!body.isKinematic && sound.isPlaying && fall.statLight.GetComponent<Renderer>().material == fall.redlight);
            Run(1.2f);
            // Falling for 1.2 s takes it past 10, and it swaps to the break clip without breaking
            // yet.
            Assert.True(body.velocity.magnitude > 10 && sound.clip == fall.breakclip && go != null);
            body.velocity = Vector3.zero; // the ground stops it
            Frames(2);
            // The sudden stop from above break speed shatters it: it is destroyed, with one
            // explosion and 4 gibs.
            Assert.True(go == null && Copies("Boom").Length == 1 && Copies("Gib").Length == 4);
        }

        [Fact]
        public void RayToolSlidesAlongAFloorIntoAWall()
        {
            Ground();
            At("Wall", new Vector3(0, 0, 10.5f)).AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
            Raytest ray = At("Ray", new Vector3(0, 2, 0)).AddComponent<Raytest>();
            // Pitched 20° down, its forward is (0, -sin 20°, cos 20°). From y 2 it meets the floor
            // about 5.85 along, near z 5.5, and then runs on into the wall.
            ray.transform.rotation = Quaternion.Euler(20, 0, 0);
            // A range of 20 reaches the wall.
            ray.Range = 20;
            Frames(1);
            // Two hits, the last on the wall's face, whose normal is -z.
            Assert.True(ray.Times == 2 && ray.Hit == new Vector3(0, 0, -1));
        }
    }
}
