/*
 * Exercises level objects in a test engine: collectibles and their radar, ring and homing-target
 * registration, ring pickup and damage, the object pool, player shots, camera zones and path
 * movers. Each test builds its scene from small helpers that place objects with optional sphere
 * triggers, then advances time with Frames or EngineHost.RunFor and checks the state that results.
 * Objects whose setup must be complete before they wake are built inactive, filled in, then
 * activated. Lists and counters are reached through the game types rather than instances, so some
 * tests empty a list before checking what registers.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J34 collectibles and radar, J36 homing and ring targets, J37 the pool, J38 shots,
    /// J39 camera zones, J40 paths, and the player's touch and damage.</summary>
    public class LevelObjectsTests : GameTest
    {
        // An object at position, with a sphere trigger of the given radius if there is one.
        static GameObject At(string name, Vector3 position, float trigger = 0f)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            // A radius of zero or less leaves the object without any collider.
            if (trigger > 0f)
            {
                SphereCollider c = go.AddComponent<SphereCollider>();
                c.radius = trigger;
                c.isTrigger = true;
            }
            return go;
        }

        static PlayerBhysics Player(Vector3 position)
        {
            GameObject go = At("Player", position);
            // Gravity is off so the player stays where a test puts it.
            go.AddComponent<Rigidbody>().useGravity = false;
            go.AddComponent<CapsuleCollider>();
            go.AddComponent<Objects_Interaction>();
            return go.AddComponent<PlayerBhysics>();
        }

        static CollecteableScript Item(GameObject radar, Vector3 position, int id)
        {
            GameObject go = At("Item", position, 1f);
            // Items are children of the radar object; the radar test expects the radar to count
            // both of them.
            go.transform.SetParent(radar.transform);
            go.AddComponent<AudioSource>().clip = new AudioClip("Get", 1f);
            CollecteableScript item = go.AddComponent<CollecteableScript>();
            item.CollecteableKind = GameHandler.Collecteable.MetalParts;
            item.ID = id;
            item.ObjectToRotate = new GameObject("Model").transform;
            item.ObjectToRotate.SetParent(go.transform);
            Set(item, "collectEffect", go.AddComponent<ParticleSystem>());
            return item;
        }

        [Fact]
        public void TouchingAnItemCollectsItForGoodAndTheRadarBlipsForTheNearestLeft()
        {
            GameHandler handler = Make<GameHandler>();
            handler.RadarAvailiable = true;
            var ui = Make<CollecteableRadarUiController>();
            AudioSource ping = ui.gameObject.AddComponent<AudioSource>();
            ping.clip = new AudioClip("Ping", 1f);
            Image blip = Make<Image>();
            TextMeshProUGUI info = Make<TextMeshProUGUI>();
            Set(ui, "sound", ping);
            Set(ui, "radarBlip", blip);
            Set(ui, "Info", info);
            Set(ui, "ColorCurve", new AnimationCurve(new Keyframe(0f, 1f)));
            var pause = new GameObject("Pause");
            pause.SetActive(false);
            PauseController.instance = pause.AddComponent<PauseController>();
            PauseController.instance.Radar = ui;

            var radarObject = new GameObject("Radar");
            radarObject.SetActive(false);
            // The radar object is inactive while its items and range fields are set, so the radar
            // sees them when it wakes.
            CollecteableScript near = Item(radarObject, new Vector3(0f, 0f, 10f), 1);
            Item(radarObject, new Vector3(0f, 0f, 60f), 2);
            CollecteableRadar radar = radarObject.AddComponent<CollecteableRadar>();
            string[] ranges = { "RangeMagenta", "RangeRed", "RangeYellow", "RangeGreen", "RangeBlue" };
            // Ranges rise from 5 to 150; the near item at 10 lies between 5 and 15, which gives
            // the red blip checked below.
            for (int i = 0; i < 5; i++) Set(radar, ranges[i], new[] { 5f, 15f, 30f, 80f, 150f }[i]);
            radarObject.SetActive(true);
            PlayerBhysics player = Player(Vector3.zero);

            Frames(3);
            Assert.Equal(Color.red, blip.color);
            Assert.Equal("Secrets <br>0/2", info.text);

            // Moving onto the item's 1-unit trigger is the touch that collects it.
            player.transform.position = near.transform.position;
            Frames(3);
            Assert.False(near.ObjectToRotate.gameObject.activeSelf);
            Assert.True(near.GetComponent<AudioSource>().isPlaying);
            Assert.True(handler.MetalPartsCollected[1]);
            Assert.Equal("Secrets <br>1/2", info.text);
            // Only the item at 60 is left, between 30 and 80, so the blip turns green.
            Assert.Equal(Color.green, blip.color);

            // After the reset a new item with the collected ID 1 starts with its model hidden, so
            // the collected state outlives the reset.
            EngineHost.Reset();
            Make<GameHandler>();
            CollecteableScript again = Item(new GameObject("Radar"), Vector3.zero, 1);
            Frames(1);
            Assert.False(again.ObjectToRotate.gameObject.activeSelf);
        }

        [Fact]
        public void TheRadarRemovesItselfUntilItIsUnlocked()
        {
            Make<GameHandler>();
            CollecteableRadar locked = Make<CollecteableRadar>();
            Frames(1);
            // Unity's == reports a destroyed object as null, which Assert.Null would not see.
            Assert.True(locked == null);
        }

        [Fact]
        public void TargetsAndRingsRegisterOnceAndSpinWithRingSync()
        {
            // The player starts 1000 units away, far from every target.
            Player(new Vector3(0f, 0f, 1000f));
            RingSync sync = Make<RingSync>();
            sync.RingRotationSpeed = new Vector3(0f, 90f, 0f);
            // The ring list is emptied first so that only these rings count; the second ring
            // cannot be homed to and is expected to stay out.
            LightDashControl.Ringlist = new List<RingHolder>();
            RingHolder ring = Make<RingHolder>();
            Make<RingHolder>().canHome = false;
            HomingTargetHolder target = Make<HomingTargetHolder>();
            target.center = At("Center", new Vector3(0f, 5f, 0f)).transform;
            var mech = Make<HideHomingTgt>();
            GameObject tgt = At("Tgt", Vector3.zero);
            tgt.tag = "HomingTarget";
            tgt.transform.SetParent(mech.transform);

            Frames(2);
            Assert.Equal(new[] { ring }, LightDashControl.Ringlist);
            Assert.False(tgt.activeSelf);
            // The homing list is emptied before the player moves to 500, so the check below sees
            // only what registers from then on.
            HomingAttackControl.HomingList = new List<HomingTargetHolder>();
            PlayerBhysics.MasterPlayer.transform.position = new Vector3(0f, 0f, 500f);
            Frames(58);
            Assert.Equal(new[] { target }, HomingAttackControl.HomingList);
            // The offset equals the center's position minus the target's origin position: (0, 5,
            // 0).
            Assert.Equal(new Vector3(0f, 5f, 0f), target.offset);
            Assert.True(tgt.activeSelf);
            // 60 frames in all at 90 degrees per second give the expected 90 degrees, which holds
            // when a frame is 1/60 s.
            Assert.Equal(90f, sync.transform.eulerAngles.y, 1);
            Assert.True(ring.transform.rotation == sync.transform.rotation);
        }

        [Fact]
        public void TouchedRingsCountAndTheGreedyColliderDropsRingsThatLeaveOrGo()
        {
            GameObject greedy = At("Greedy", Vector3.zero, 5f);
            // The kinematic body lets the greedy trigger report overlaps without being moved by
            // physics.
            greedy.AddComponent<Rigidbody>().isKinematic = true;
            greedy.AddComponent<greedy_ring_collider>();
            GameObject ring = At("Ring", new Vector3(0f, 0f, 3f), 1f);
            ring.tag = "Ring";
            Frames(2);
            Assert.Same(ring, greedy_ring_collider.TargetObject);
            // At z 20 the ring's 1-unit trigger is far outside the 5-unit greedy sphere, so the
            // target is dropped; back at 3 it overlaps again.
            ring.transform.position = new Vector3(0f, 0f, 20f);
            Frames(2);
            Assert.False(greedy_ring_collider.HasTarget);
            ring.transform.position = new Vector3(0f, 0f, 3f);
            Frames(2);
            Assert.True(greedy_ring_collider.HasTarget);

            Player(new Vector3(0f, 0f, 3f));
            Frames(4);
            Assert.Equal(1, Objects_Interaction.RingAmount);
            // The touched ring is destroyed and counted once, and the greedy collider forgets it.
            Assert.True(ring == null);
            Assert.False(greedy_ring_collider.HasTarget);
        }

        [Fact]
        public void DamageTakesTheRingsThenALifeWithAMomentOfSafetyAndTheLastLifeEndsTheGameOnce()
        {
            Make<GameHandler>().GameOverScene = "GameOver";
            var touch = Player(Vector3.zero).GetComponent<Objects_Interaction>();
            Objects_Interaction.RingAmount = 12;
            LevelProgressControl.Lives = 2;
            // The first hit takes all 12 rings; the second comes inside the safe time and changes
            // nothing, so both lives remain.
            touch.DamagePlayer(default(Objects_Interaction.DamageType));
            touch.DamagePlayer(default(Objects_Interaction.DamageType));
            Assert.Equal(0, Objects_Interaction.RingAmount);
            Assert.Equal(2, LevelProgressControl.Lives);
            for (int hit = 0; hit < 4; hit++)
            {
                // Waiting longer than SafeTime makes each hit count: hit 0 takes a life (2 to 1),
                // hit 1 takes the last one and loads GameOver, and hits 2 and 3 must not load it
                // again.
                EngineHost.RunFor(touch.SafeTime + 0.1f);
                touch.DamagePlayer(default(Objects_Interaction.DamageType));
                Frames(1);
                Assert.Equal(hit == 0 ? new string[0] : new[] { "GameOver" }, EngineHost.LoadedScenes);
            }
            Assert.Equal(0, LevelProgressControl.Lives);
        }

        [Fact]
        public void PoolsFillAtAwakeNeverRunDryAndReleaseTheDeadPool()
        {
            var prefab = new GameObject("Bullet");
            // The prefab is inactive, so its pooled copies start inactive too.
            prefab.SetActive(false);
            prefab.AddComponent<HomingTargetHolder>();
            HomingTargetHolder sceneTarget = Make<HomingTargetHolder>();
            RingHolder sceneRing = Make<RingHolder>();
            var poolerObject = new GameObject("Pooler");
            poolerObject.SetActive(false);
            ObjectPooler pooler = poolerObject.AddComponent<ObjectPooler>();
            pooler.Pools.Add(new ObjectPooler.Pool { Tag = "A", prefab = prefab, size = 3 });
            pooler.Pools.Add(new ObjectPooler.Pool { Tag = "DeadPool", prefab = prefab, size = 2 });
            poolerObject.SetActive(true);

            // 3 objects for A plus 2 for DeadPool are built as children when the pooler activates.
            Assert.Equal(5, poolerObject.transform.childCount);
            // The pooler only creates the lists; each target adds itself, once.
            Frames(2);
            Assert.Equal(new[] { sceneTarget }, HomingAttackControl.HomingList);
            Assert.Equal(new[] { sceneRing }, LightDashControl.Ringlist);
            var taken = new HashSet<GameObject>();
            // Five distinct objects from a pool of three: the pool grows instead of handing out
            // the same object twice.
            for (int i = 0; i < 5; i++) Assert.True(taken.Add(pooler.GetFromPool("A")));
            // An unknown tag gives null rather than an error.
            Assert.Null(pooler.GetFromPool("B"));
            pooler.Release("DeadPool");
            Assert.Empty(pooler.poolDictionary["DeadPool"]);
            Assert.Equal(2, poolerObject.GetComponentsInChildren<HomingTargetHolder>().Length);
        }

        static EnemyHealth Enemy(Vector3 position, int hp, bool trigger = false)
        {
            var root = At("Enemy", position);
            // The root stays inactive until HP and the tagged body child are in place.
            root.SetActive(false);
            EnemyHealth health = root.AddComponent<EnemyHealth>();
            health.HP = hp;
            GameObject body = At("Body", position);
            // The trigger flag lets the ray and sphere test place enemies that other shots must
            // treat as enemy triggers.
            body.AddComponent<BoxCollider>().isTrigger = trigger;
            body.tag = "Enemy";
            body.transform.SetParent(root.transform);
            root.SetActive(true);
            return health;
        }

        [Fact]
        public void AShotHitsTheEnemyAheadDealsDamageAndExplodes()
        {
            EnemyHealth enemy = Enemy(new Vector3(0f, 0f, 5f), 1);
            PlayerProjectiles shot = Shot(Vector3.zero);
            Frames(20);
            Assert.True(shot == null);
            Assert.False(enemy.gameObject.activeSelf);
            // A default 1-unit box at z 5 has its front face at 4.5, so the explosion is expected
            // at or just before that face.
            Assert.InRange(GameObject.Find("Boom(Clone)").transform.position.z, 3.8f, 4.5f);
        }

        [Fact]
        public void AHomingShotSteersToItsTargetWhichLeavesTheListUntilTheHit()
        {
            EnemyHealth enemy = Enemy(new Vector3(10f, 0f, 10f), 3);
            HomingTargetHolder target = enemy.gameObject.AddComponent<HomingTargetHolder>();
            // A zero offset aims the homing shot at the enemy's own position, (10, 0, 10), off to
            // the side of a straight shot.
            target.offset = Vector3.zero;
            Make<HomingAttackControl>("Player");
            // One frame lets the target register with HomingAttackControl before the shot takes
            // it.
            Frames(1);
            PlayerProjectiles shot = Shot(Vector3.zero);
            shot.isHomingProjectile = true;
            shot.target = target;
            shot.turningSpeed = shot.homingAcel = 50f;
            Frames(3);
            // While a shot is homing on it, the target is out of the list; after the hit it is
            // back and HP has gone from 3 to 2.
            Assert.Empty(HomingAttackControl.HomingList);
            Frames(40);
            Assert.True(shot == null);
            Assert.Equal(2, enemy.HP);
            Assert.Equal(new[] { target }, HomingAttackControl.HomingList);
        }

        [Fact]
        public void RayAndSphereShotsHitEnemyTriggersPassOtherTriggersAndStrayShotsDespawn()
        {
            EnemyHealth rayLane = Enemy(new Vector3(0f, 0f, 5f), 3, true);
            EnemyHealth sphereLane = Enemy(new Vector3(10f, 0f, 5f), 3, true);
            PlayerProjectiles ray = Shot(Vector3.zero);
            // The sphere shot runs in its own lane at x 10, parallel to the ray shot.
            PlayerProjectiles sphere = Shot(new Vector3(10f, 0f, 0f), 0.5f);
            // The ring is a non-enemy trigger in the stray shot's lane, which the shot must pass
            // through.
            var ring = new GameObject("Ring");
            ring.transform.position = new Vector3(-10f, 0f, 5f);
            ring.AddComponent<SphereCollider>().isTrigger = true;
            PlayerProjectiles stray = Shot(new Vector3(-10f, 0f, 0f));
            stray.despawnTime = 1f;
            // 30 frames are half a second, before the one-second despawn time; 65 frames in all
            // pass it.
            Frames(30);
            Assert.Equal(2, rayLane.HP);
            Assert.Equal(2, sphereLane.HP);
            Assert.True(stray != null);
            Frames(35);
            Assert.True(stray == null);
        }

        static CameraTargetController Zone(out HedgeCamera cam, out ActionManager actions)
        {
            PlayerBhysics player = Player(Vector3.zero);
            cam = Make<HedgeCamera>();
            cam.BaseTarget = player.transform;
            cam.OverrideTarget = At("Override", Vector3.zero).transform;
            player.Resources.MainCamera = cam;
            player.Resources.Actions = actions = Make<ActionManager>();
            CameraTargetController zone = At("Zone", new Vector3(100f, 0f, 0f)).AddComponent<CameraTargetController>();
            // Linear curves from 0 to 1 with maxLerp 1 and a 20-unit distance make the zone's pull
            // easy to predict.
            zone.maxLerp = 1f;
            zone.camMaxDistance = 20f;
            zone.TargetLerping = zone.DistanceLerping = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            return zone;
        }

        [Fact]
        public void ACameraZoneInRangePullsTheCameraAndTurnsItAlongItsDirection()
        {
            Zone(out HedgeCamera cam, out _);
            Frames(120);
            Assert.True(cam.TargetOverriden);
            Assert.Equal(-10f, cam.CameraDistanceOverride, 3);
            // The override target ends halfway between the player at 0 and the zone at 100, with
            // the camera 20 units from it and facing along +x.
            Assert.Equal(new Vector3(50f, 0f, 0f), cam.OverrideTarget.position);
            Assert.Equal(20f, Vector3.Distance(cam.transform.position, cam.OverrideTarget.position), 2);
            Assert.InRange(cam.transform.forward.x, 0.9f, 1f);
        }

        [Fact]
        public void ACameraZoneWaitsForItsActionAndAutoCameraAndReleasesOnce()
        {
            // The zone needs action 3 and stays inert until the action matches and the free camera
            // is off.
            Zone(out HedgeCamera cam, out ActionManager actions).RequiredAction = 3;
            Frames(2);
            Assert.False(cam.TargetOverriden);
            actions.Action = 3;
            cam.FreecamToogle = true;
            Frames(2);
            Assert.False(cam.TargetOverriden);
            cam.FreecamToogle = false;
            Frames(2);
            Assert.True(cam.TargetOverriden);

            // At -500 the player is out of range, so the zone releases the camera and resets the
            // distance override to 0.
            cam.BaseTarget.position = new Vector3(-500f, 0f, 0f);
            Frames(1);
            Assert.False(cam.TargetOverriden);
            Assert.Equal(0f, cam.CameraDistanceOverride);
            // Setting the flag again by hand must survive a frame, so the zone releases only once
            // and does not keep clearing it.
            cam.TargetOverriden = true;
            Frames(1);
            Assert.True(cam.TargetOverriden);
        }

        [Fact]
        public void AMoverFollowsTheWaypointsAndLoopsToTheFirst()
        {
            EditorPathScript path = Make<EditorPathScript>();
            foreach (Vector3 p in new[] { new Vector3(0f, 0f, 10f), new Vector3(10f, 0f, 10f), new Vector3(10f, 0f, 0f) })
            {
                path.path_objs.Add(At("Waypoint", p).transform);
            }
            MoveOnPath mover = Make<MoveOnPath>();
            mover.PathToFollow = path;
            mover.speed = 10f;
            // 66 frames at speed 10 cover 11 units: 10 to the first waypoint and 1 toward the
            // second, so x is about 1 and the target is waypoint 1.
            Frames(66);
            Assert.Equal(1, mover.CurrentWaypointID);
            Assert.InRange(mover.transform.position.x, 0.1f, 3f);
            // After 186 frames, 31 units, the mover has passed the third waypoint at 30 units and
            // heads back to the first.
            Frames(120);
            Assert.Equal(0, mover.CurrentWaypointID);
        }
    }
}
