using System.Linq;
using System.Reflection;
using SplineMesh;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J48-J56, J59, J61, J69: guns and pellets, turrets and launchers, the aerial and
    /// special enemies, bombs, the laser, the falling platform and the ray tool.</summary>
    public class HazardTests : GameTest
    {
        // What the inspector sets: field name, then value, for each field.
        static void Set(object target, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
                target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }

        static GameObject At(string name, Vector3 position, Transform parent = null)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.position = position;
            return go;
        }

        // A prefab: active itself, but kept on an inactive shelf so it never runs; its copies do.
        static GameObject Prefab(string name)
        {
            var shelf = new GameObject("Shelf");
            shelf.SetActive(false);
            var go = At(name, Vector3.zero, shelf.transform);
            go.AddComponent<Rigidbody>().useGravity = false;
            return go;
        }

        static GameObject[] Copies(string name)
        {
            return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name + "(Clone)").ToArray();
        }

        // Its body reports the velocity but stays put; five rings soak up a hit.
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
            Objects_Interaction.RingAmount = 5;
            return go.AddComponent<PlayerBhysics>();
        }

        static void Ground(float y = 0f)
        {
            GameObject ground = At("Ground", new Vector3(0, y - 0.5f, 0));
            ground.layer = 8;
            ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 2000);
        }

        static EggGun Gun(Vector3 position, Transform target, object pellet, params object[] fields)
        {
            EggGun gun = At("Gun", position).AddComponent<EggGun>();
            gun.target = target;
            Set(gun, "pelletSpeed", 50f, pellet is PelletController ? "pellet" : "pelletpredition", pellet, "muzzleFlash", gun.gameObject.AddComponent<ParticleSystem>());
            Set(gun, fields);
            return gun;
        }

        static T Pellet<T>(int layers) where T : MonoBehaviour
        {
            T pellet = Prefab("Pellet").AddComponent<T>();
            Set(pellet, "layermask", (LayerMask)layers, "explosion", Prefab("Boom"));
            return pellet;
        }

        [Fact]
        public void GunFiresAtItsRateWhileItHasAmmoAndItsPelletHitsThePlayer()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, 20));
            EggGun gun = Gun(Vector3.zero, player.transform, Pellet<PelletController>(1 << 9), "Ammunition", 2, "fireRate", 0.5f);

            Assert.False(gun.GunTrigger());
            Frames(1);
            Assert.True(gun.GunTrigger());
            Assert.False(gun.GunTrigger());
            GameObject pellet = Copies("Pellet").Single();
            Assert.True((pellet.GetComponent<Rigidbody>().velocity - new Vector3(0, 1, 20).normalized * 50).magnitude < 1e-3f);
            Assert.Equal(1, gun.CurrentAmmunition);
            Assert.Equal(1, gun.GetComponent<ParticleSystem>().emittedCount);

            EngineHost.RunFor(0.5f);
            Assert.True(pellet == null);
            Assert.Equal(0, Objects_Interaction.RingAmount);
            Assert.Single(Copies("Boom"));
            Assert.True(gun.GunTrigger());
            EngineHost.RunFor(0.6f);
            Assert.False(gun.GunTrigger());
            Assert.Equal(0, gun.CurrentAmmunition);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void HomingPelletsTurnAtTheirSpeedForTheirLifeAndThePredictiveOneLeadsOnlyAGroundedTarget()
        {
            Ground();
            PlayerBhysics runner = Player(new Vector3(0, 0, 40), new Vector3(100, 0, 0));
            Transform mark = At("Mark", new Vector3(30, 1, 20)).transform;
            EggGun plain = Gun(Vector3.up, mark, Pellet<PelletController>(0), "TargetLerp", 0f, "isHomingProjectile", true, "turningSpeed", 20f, "homingLifeTime", 0.3f);
            EggGun predict = Gun(Vector3.up, null, Pellet<PelletControllerPredict>(0), "isHomingProjectile", true, "turningSpeed", 20f);
            predict.PlayerTarget = runner;
            Frames(1);
            plain.GunTrigger();
            predict.GunTrigger();
            Rigidbody[] bodies = Copies("Pellet").Select(p => p.GetComponent<Rigidbody>()).ToArray();

            EngineHost.RunFor(0.2f);
            Assert.All(bodies, b => Assert.True(b.velocity.x > 5 && b.velocity.magnitude > 45 && b.velocity.magnitude <= 50));
            EngineHost.RunFor(0.2f);
            Vector3 after = bodies[0].velocity;
            EngineHost.RunFor(0.1f);
            Assert.Equal(after, bodies[0].velocity);

            // Off the ground the predictive pellet aims straight at the player.
            runner.transform.position = new Vector3(0, 10, 40);
            predict.GunTrigger();
            Rigidbody direct = Copies("Pellet").Last().GetComponent<Rigidbody>();
            EngineHost.RunFor(0.2f);
            Assert.True(Mathf.Abs(direct.velocity.x) < 1e-3f && direct.velocity.y > 0);
            Assert.Empty(EngineHost.Exceptions);
        }

        static GameObject Firepoint(string name, Vector3 position, Transform parent)
        {
            GameObject go = At(name, position, parent);
            go.AddComponent<AudioSource>().clip = new AudioClip("Shot", 1);
            return go;
        }

        [Fact]
        public void TurretFiresBurstsAtAVisiblePlayerUntilItsFuseBlows()
        {
            Player(new Vector3(30, 0, 40));
            EggTurretController turret = At("Turret", Vector3.zero).AddComponent<EggTurretController>();
            turret.Firepos = Firepoint("Firepos", Vector3.up, turret.transform);
            turret.body = At("Body", Vector3.zero, turret.transform);
            turret.turret = At("Gun", Vector3.up, turret.body.transform);
            turret.smoke = At("Smoke", Vector3.zero, turret.transform);
            turret.smoke.SetActive(false);
            turret.muzzles = new[] { turret.Firepos.AddComponent<ParticleSystem>() };
            turret.bullet = Prefab("Bullet");
            turret.turretRange = 100;
            turret.MinAngle = -30;
            turret.MaxAngle = 30;
            turret.BulletSpeed = 50;
            turret.reloadTime = 1;
            turret.brustFireCount = 3;
            turret.brustFireInterval = 0.2f;
            turret.damping = 2;
            GameObject fuse = At("Fuse", new Vector3(0, 0, 10));
            Animator fuseAnim = fuse.AddComponent<Animator>();
            BoxCollider spring = fuse.AddComponent<BoxCollider>();
            FuseDamage damage = fuse.AddComponent<FuseDamage>();
            damage.animationState = "Blown";
            damage.enemies = new[] { turret.gameObject };

            EngineHost.RunFor(0.5f);
            Assert.Equal(3, Copies("Bullet").Length);
            Assert.All(Copies("Bullet"), b => Assert.Equal(new Vector3(0, -50, 0), b.GetComponent<Rigidbody>().velocity));
            Assert.Equal(3, turret.muzzles[0].emittedCount);
            Assert.True(turret.body.transform.forward.x > 0.1f && turret.Firepos.GetComponent<AudioSource>().isPlaying);
            EngineHost.RunFor(1f);
            Assert.Equal(3, Copies("Bullet").Length);
            EngineHost.RunFor(0.2f);
            Assert.Equal(4, Copies("Bullet").Length);

            fuseAnim.SetState("Blown", 0f);
            Frames(2);
            Assert.True(damage.triggrered && !spring.enabled && !damage.enabled);
            Assert.True(turret.smoke.activeSelf && !turret.enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TurretHoldsFireAtAPlayerOutsideItsAnglesOrBehindAWall()
        {
            PlayerBhysics player = Player(new Vector3(0, 60, 40));
            EggTurretController turret = At("Turret", Vector3.zero).AddComponent<EggTurretController>();
            turret.Firepos = Firepoint("Firepos", Vector3.up, turret.transform);
            turret.body = turret.turret = At("Body", Vector3.zero, turret.transform);
            turret.bullet = Prefab("Bullet");
            turret.turretRange = 100;
            turret.MinAngle = -30;
            turret.MaxAngle = 30;
            turret.brustFireCount = 1;

            EngineHost.RunFor(0.2f);
            player.transform.position = new Vector3(0, 0, 40);
            At("Wall", new Vector3(0, 0, 20)).AddComponent<BoxCollider>().size = new Vector3(10, 20, 1);
            EngineHost.RunFor(0.2f);
            Assert.Empty(Copies("Bullet"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ShooterWaitsItsReactionThenBurstsFromEveryFirepointAndLauncherDropsBombsInRange()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, 40));
            GameObject go = At("Shooter", Vector3.zero);
            go.SetActive(false);
            EggShooterCont shooter = go.AddComponent<EggShooterCont>();
            shooter.Skin = go.AddComponent<Animator>();
            go.AddComponent<AudioSource>().clip = new AudioClip("Voice", 1);
            shooter.Firepos = new[] { Firepoint("F0", new Vector3(-1, 2, 0), go.transform), Firepoint("F1", new Vector3(1, 2, 0), go.transform) };
            shooter.Muzzles = shooter.Firepos.Select(f => { GameObject m = At("Muzzle", f.transform.position, f.transform); m.SetActive(false); return m; }).ToArray();
            shooter.turret = new[] { At("Gun", Vector3.up, go.transform) };
            shooter.body = At("Body", Vector3.zero, go.transform);
            shooter.smoke = At("Smoke", Vector3.zero, go.transform);
            GameObject bullet = Prefab("Bullet");
            bullet.AddComponent<PelletController>();
            shooter.bullet = bullet;
            shooter.speed = 40;
            shooter.turretRange = 100;
            shooter.brustFireCount = 2;
            shooter.brustFireInterval = 0.2f;
            shooter.GunsFireInterval = 0.1f;
            shooter.reloadTime = 5;
            go.SetActive(true);

            EngineHost.RunFor(0.75f);
            Assert.Empty(Copies("Bullet"));
            Assert.True(shooter.Skin.GetBool("StartShooting") && go.GetComponent<AudioSource>().isPlaying);
            EngineHost.RunFor(0.2f);
            Assert.True(shooter.Muzzles[0].activeSelf && shooter.Muzzles[1].activeSelf);
            Assert.Equal(2, Copies("Bullet").Length);
            Assert.All(Copies("Bullet"), b => Assert.True(b.GetComponent<PelletController>().speed == 40 && Vector3.Dot(b.GetComponent<Rigidbody>().velocity, Vector3.forward) > 39));
            EngineHost.RunFor(0.9f);
            Assert.Equal(4, Copies("Bullet").Length);
            Assert.True(shooter.Skin.GetBool("StopShooting"));

            BombLauncher launcher = At("Launcher", new Vector3(0, 10, 80)).AddComponent<BombLauncher>();
            launcher.Firepos = new[] { Firepoint("L0", new Vector3(0, 10, 80), launcher.transform), Firepoint("L1", new Vector3(2, 10, 80), launcher.transform) };
            launcher.bullet = Prefab("Bomb");
            launcher.range = 30;
            launcher.speed = 30;
            launcher.reloadTime = 1;
            EngineHost.RunFor(0.2f);
            Assert.Empty(Copies("Bomb"));
            player.transform.position = new Vector3(0, 0, 60);
            EngineHost.RunFor(0.5f);
            Assert.Equal(2, Copies("Bomb").Length);
            Assert.All(Copies("Bomb"), b => Assert.Equal(new Vector3(0, -30, 0), b.GetComponent<Rigidbody>().velocity));
            EngineHost.RunFor(0.6f);
            Assert.Equal(4, Copies("Bomb").Length);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void RexonLooksAtAndShootsASeenPlayerBetweenItsRangesOnly()
        {
            PlayerBhysics player = Player(new Vector3(10, 0, 10));
            GameObject go = At("Rexon", Vector3.zero);
            go.SetActive(false);
            RexonController rexon = go.AddComponent<RexonController>();
            Transform head = At("Head", new Vector3(0, 5, 0), go.transform).transform;
            Transform[] neck = { At("N1", Vector3.up, go.transform).transform, At("N2", Vector3.up * 3, go.transform).transform };
            rexon.Gun = Gun(new Vector3(0, 5, 0), null, Pellet<PelletController>(0), "fireRate", 10f);
            Set(rexon, "Head", head, "neck", neck, "neckBase", go.transform, "neckRotationSpeed", 2f, "rayMask", (LayerMask)(1 << 9));
            go.SetActive(true);

            // Too close: seen and watched, not shot.
            EngineHost.RunFor(1f);
            Assert.Empty(Copies("Pellet"));
            Assert.True(head.forward.x > 0.3f && neck[1].forward.x > neck[0].forward.x && neck[0].forward.x > 0);
            player.transform.position = new Vector3(50, 0, 50);
            EngineHost.RunFor(0.1f);
            Assert.Single(Copies("Pellet"));
            Assert.Equal(player.transform, rexon.Gun.target);
            Vector3 toPlayer = (player.transform.position + Vector3.up - rexon.Gun.transform.position).normalized;
            Assert.True(Vector3.Dot(Copies("Pellet")[0].GetComponent<Rigidbody>().velocity.normalized, toPlayer) > 0.999f);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void OrbinautSpinsBoostsItsSpikesOutAndBackAndSlidesAtItsHeightToANearPlayer()
        {
            Player(new Vector3(20, 5, 0));
            GameObject go = At("Orbinaut", Vector3.zero);
            go.SetActive(false);
            go.AddComponent<AudioSource>().clip = new AudioClip("Voice", 1);
            OrbinautControl orb = go.AddComponent<OrbinautControl>();
            orb.SpikePool = At("Pool", Vector3.zero, go.transform);
            Transform spike = At("Spike", new Vector3(2, 0, 0), orb.SpikePool.transform).transform;
            orb.RotateSpeed = new Vector3(0, 90, 0);
            orb.RandomRange = new Vector2(1, 1);
            orb.step = 4;
            go.SetActive(true);

            EngineHost.RunFor(0.5f);
            Assert.Equal(2f, spike.localPosition.x, 3);
            Assert.InRange(orb.SpikePool.transform.localEulerAngles.y, 40f, 50f);
            EngineHost.RunFor(1f);
            Assert.Equal(new Vector3(0, 270, 0), orb.RotateSpeed);
            Assert.True(spike.localPosition.x > 2.05f && go.GetComponent<AudioSource>().isPlaying);
            EngineHost.RunFor(0.9f);
            Assert.Equal(new Vector3(0, 90, 0), orb.RotateSpeed);
            Assert.InRange(spike.localPosition.x, 1.98f, 2.02f);
            Assert.True(go.transform.position.y == 0 && go.transform.position.x > 9 && go.transform.position.x < 10);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void UniUniReleasesHomingSpikesThatBlowUpPastThePlayerAndBacksOffWhenMostAreGone()
        {
            PlayerBhysics player = Player(new Vector3(0, 0, 25));
            player.gameObject.AddComponent<SphereCollider>().radius = 3;
            GameObject go = At("UniUni", Vector3.zero);
            go.SetActive(false);
            UniUniControl uni = go.AddComponent<UniUniControl>();
            uni.SpikePool = At("Pool", Vector3.zero, go.transform);
            uni.Spikes = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject spike = At("Spike", new Vector3(i - 1, 0, 1), uni.SpikePool.transform);
                spike.AddComponent<Rigidbody>().useGravity = false;
                spike.AddComponent<AudioSource>().clip = new AudioClip("Whoosh", 1);
                FlyingSpike flying = spike.AddComponent<FlyingSpike>();
                flying.enabled = false;
                flying.speed = 30;
                flying.damping = 10;
                flying.hellfireDist = 4;
                flying.explosion = Prefab("Boom");
                flying.CollidableLayers = 1 << 9;
                uni.Spikes[i] = spike.transform;
            }
            uni.FireRatio = 1;
            uni.step = 2;
            go.SetActive(true);

            Frames(2);
            FlyingSpike first = uni.Spikes[0].GetComponent<FlyingSpike>();
            Assert.True(first.enabled && first.transform.parent == null && !uni.Spikes[1].GetComponent<FlyingSpike>().enabled);
            EngineHost.RunFor(0.5f);
            Assert.True(Vector3.Dot(first.GetComponent<Rigidbody>().velocity, Vector3.forward) > 20);
            Assert.True(go.transform.position.z > 0.9f);
            EngineHost.RunFor(0.6f);
            Assert.True(first == null);
            Assert.Single(Copies("Boom"));
            Assert.True(uni.Spikes[1].GetComponent<FlyingSpike>().enabled);
            float closest = go.transform.position.z;
            EngineHost.RunFor(0.5f);
            Assert.True(go.transform.position.z < closest);
            Assert.Empty(EngineHost.Exceptions);
        }

        static NeedleNoseBehaviour Needle()
        {
            Spline path = At("Path", new Vector3(0, 50, 0)).AddComponent<Spline>();
            path.nodes.Add(new SplineNode(Vector3.zero));
            path.nodes.Add(new SplineNode(new Vector3(300, 0, 0)));
            GameObject go = At("Needle", new Vector3(0, 50, 0));
            go.AddComponent<Rigidbody>().useGravity = false;
            NeedleNoseBehaviour needle = go.AddComponent<NeedleNoseBehaviour>();
            needle.PatrolingPath = path;
            needle.BaliscticSmoke = go.AddComponent<ParticleSystem>();
            needle.GroundDetection = 1 << 8;
            return needle;
        }

        [Fact]
        public void NeedleNosePatrolsItsPathThenDivesAtANearPlayerAndSticksInTheGround()
        {
            Ground();
            PlayerBhysics player = Player(new Vector3(0, 0, 400));
            player.Resources.CharacterAnimator = player.gameObject.AddComponent<Animator>();
            NeedleNoseBehaviour needle = Needle();

            EngineHost.RunFor(1f);
            Assert.InRange(needle.transform.position.x, 40f, 60f);
            Assert.True(needle.transform.forward.x > 0.99f && !needle.BaliscticSmoke.isPlaying);
            player.transform.position = new Vector3(100, 0, 100);
            EngineHost.RunFor(0.5f);
            Assert.True(needle.BaliscticSmoke.isPlaying && needle.GetComponent<Rigidbody>().velocity.magnitude > 50);
            EngineHost.RunFor(3f);
            Assert.Equal(Vector3.zero, needle.GetComponent<Rigidbody>().velocity);
            Assert.Equal(0f, needle.transform.position.y, 3);
            Assert.True(needle.transform.forward.y <= -0.44f);
            Assert.Empty(EngineHost.Exceptions);
        }

        // L7: the intercept angle took v²/(s²/2) where the law of sines takes v/s; past about 113 u/s
        // its Asin gave NaN and the needle steered to the world's forward instead of the player.
        [Fact]
        public void NeedleNoseLeadsAFastCrossingPlayer()
        {
            Ground();
            PlayerBhysics player = Player(new Vector3(0, 0, 150), new Vector3(130, 0, 0));
            player.Resources.CharacterAnimator = player.gameObject.AddComponent<Animator>();
            NeedleNoseBehaviour needle = Needle();

            EngineHost.RunFor(0.5f);
            Assert.True(needle.transform.forward.x > 0.3f);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
