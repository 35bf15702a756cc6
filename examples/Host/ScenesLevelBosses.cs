// The bosses' part of the "Level" scene: each level's boss prefab for BossPresentationText (its children, attack prefabs and
// pools, chest, inspector numbers and the animation events its clips hold), BossesManager, the bosses' locations and ground,
// Cipfried. BossLifeManager (the bar and each boss's lives) and OpaqueBackground are built with the managers.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes {

	static partial void LevelBosses(BossPresentationText bosses){ BossParts.Build (bosses); }

	// (nested, so its helpers' names stay apart from the other builders')
	static class BossParts {

		public static void Build(BossPresentationText bp){
			Add<BossesManager> ("BossesManager").ssDamage = 3;
			// the ground the bosses stand on, right of the hero's floor, and the lowest of the three lanes webs aim at
			GameObject g = Obj ("BossGround", null, "Ground");
			g.layer = LayerMask.NameToLayer ("Terrain");
			Box (g, 11, 1, false).transform.position = new Vector3 (4.5f, 0.7f, 0);
			At ("PlatformFloor", -5.5f, 1.5f).gameObject.tag = "Platform";
			BigBatLocations bl = Add<BigBatLocations> ("BigBatLocations");
			bl.presentationPos = At ("presentationPos", 4, 5, bl.transform);
			bl.returnPoint1 = At ("returnPoint1", 4, 5, bl.transform);
			bl.returnPoint2 = At ("returnPoint2", 3, 3, bl.transform);
			bl.pointAfterAttk = At ("pointAfterAttk", 12, 7, bl.transform);
			BigCrowLocations cl = Add<BigCrowLocations> ("BigCrowLocations");
			cl.presentationPos = At ("presentationPos", 4, 5, cl.transform);
			cl.returnPoint1 = At ("returnPoint1", 4, 5, cl.transform);
			cl.returnPoint2 = At ("returnPoint2", 3, 3, cl.transform);
			for (int i = 1; i <= 4; i++) Set (cl, "platform" + i, At ("platform" + i, 3, 2.5f * i - 0.5f, cl.transform));
			// Cipfried waits off the screen (arcade waves call him too) until he presents Otylea
			Cipfried cf = Go<Cipfried> ("Cipfried", null, null, typeof(SpriteRenderer), typeof(Animator));
			cf.transform.position = new Vector3 (12, 9, 0);
			cf.pointDownPanelT = At ("pointDownPanelT", -3, 2);
			cf.otyleaPresPos = At ("otyleaPresPos", -1, 6);
			cf.pointUpT = At ("pointUpT", 12, 9);
			bp.cipfriedObj = cf.gameObject;
			GameObject chest = Chest ();
			bp.trollBoss = Troll (chest);
			bp.batBoss = Bat (chest);
			bp.calabHeadBoss = Calab (chest);
			bp.dwarfBoss = Dwarf (chest);
			bp.giantSpider = Spider (chest);
			bp.crowBoss = Crow (chest);
			bp.dragonBoss = Dragon (chest);
			bp.otyleaBoss = Witch<BossOtylea> ("BossOtylea", chest);
			bp.saghotBoss = Witch<Saghot> ("Saghot", chest);
		}

		// The chest a dead boss drops: it opens and spills its coins.
		static GameObject Chest(){
			GameObject c = Pf ("BossChest", null, typeof(SpriteRenderer), typeof(Animator), typeof(EnemyLoot));
			for (int i = 0; i < 3; i++) StandIn.OnAnimation (c, "", 0.5f + 0.3f * i, "giveLootSpecial");
			return c;
		}

		// A boss prefab (tag Enemy: the soul strikes find it) at (x, y) with its trigger box and these scripts.
		static GameObject BossPf(string name, float x, float y, float w, float h, params Type[] comps){
			GameObject g = Pf (name, "Enemy", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(Boss));
			foreach (Type t in comps) g.AddComponent (t);
			g.transform.position = new Vector3 (x, y, 0);
			g.GetComponent<Rigidbody2D> ().gravityScale = 0;
			Box (g, w, h, true);
			StandIn.RendererSize (g.GetComponent<SpriteRenderer> (), new Vector3 (w, h, 0));
			return g;
		}

		// A projectile prefab (a trigger box of side s) with this script; state/method: the clip that ends it.
		static GameObject Shot(string name, float s, Type comp, string state = null, string method = null){
			GameObject g = Pf (name, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), comp);
			g.GetComponent<Rigidbody2D> ().gravityScale = 0;
			Box (g, s, s, true);
			if (state != null) StandIn.OnAnimation (g, state, 0.3f, method);
			return g;
		}

		static GameObject Sub(string name, GameObject p, bool on = true){
			GameObject g = Obj (name, p.transform);
			g.SetActive (on);
			return g;
		}

		static void Ev(GameObject g, string state, params object[] tm){
			for (int i = 0; i < tm.Length; i += 2) StandIn.OnAnimation (g, state, Convert.ToSingle (tm [i]), (string)tm [i + 1]);
		}

		// 1: throws rocks at the hero, can bleed while it stands between a throw and its walk
		static GameObject Troll(GameObject chest){
			GameObject g = BossPf ("BossTroll", 4, 1.1f, 1.8f, 2.7f, typeof(BossTroll));
			BossTroll b = g.GetComponent<BossTroll> ();
			At ("RockPoint", 3.5f, 2, g.transform);
			b.WalkLimits = At ("WalkLimits", 0, -0.09f, g.transform);
			foreach (float x in new[] { -1.5f, 8.5f }) Box (At ("TrollLimit", x, 1, b.WalkLimits).gameObject, 0.5f, 3, true).gameObject.tag = "TrollLimit";
			b.rock = Shot ("BossTrollRock", 0.6f, typeof(TrollRock));
			b.overlayHit = Sub ("overlayHit", g, false);
			b.chest = chest.transform;
			StandIn.Wire (b);
			Ev (g, "ThrowRock", 0.6f, "throwRock", 1f, "setCanBleed", 3f, "setWalking");
			Ev (g, "Defeated", 1.5f, "dropChest");
			return g;
		}

		// 2: throws fire, or dives at the hero (it can bleed then) and comes back from off the screen
		static GameObject Bat(GameObject chest){
			GameObject g = BossPf ("BossBigBat", 12, 5, 1.35f, 1.3f, typeof(BossBigBat));
			BossBigBat b = g.GetComponent<BossBigBat> ();
			b.fireBallPos = At ("FireBallPos", 11.5f, 4.6f, g.transform);
			b.objToThrow = Shot ("BatFire", 0.5f, typeof(BigBatFire), "FireBallDead", "Delete");
			b.objList = new List<GameObject> ();
			b.chest = chest.transform;
			StandIn.Wire (b);
			Ev (g, "BossBigBatThrowFire", 0.5f, "throwFire", 1f, "endFireAttk");
			Ev (g, "BossBigDead", 1.5f, "dropChest");
			return g;
		}

		// 3: throws bones along its height, fires its laser; bleeds at the gem that shines (eye, mouth, nose in turn)
		static GameObject Calab(GameObject chest){
			GameObject g = BossPf ("BossCalabHead", 12, 3, 2.5f, 3, typeof(BossCalabHead));
			BossCalabHead b = g.GetComponent<BossCalabHead> ();
			GameObject ray = Sub ("bossCalabRay", g, false);
			ray.AddComponent<Animator> ();
			ray.AddComponent<PolygonCollider2D> ().enabled = false;
			ray.AddComponent<BossCalabHeadLaser> ();
			Ev (ray, "", 0.4f, "activateLaser", 2.5f, "endLaser");
			b.sprHitEye = Sub ("sprHitEye", g, false);
			b.sprHitNose = Sub ("sprHitNose", g, false);
			b.sprHitMouth = Sub ("sprHitMouth", g, false);
			b.calabGlow = Sub ("calabGlow", g);
			b.glow = Sub ("glow", g);
			b.glow.AddComponent<SpriteRenderer> ();
			b.objToThrow = Shot ("CalabBone", 0.5f, typeof(EnemyProjectile));
			b.objList = new List<GameObject> ();
			b.laserTime = 6;
			b.bonesTime = 1.5f;
			b.chest = chest.transform;
			StandIn.Wire (b);
			Ev (g, "BossCalabHeadGemEyeR", 3f, "callAnimationNose");
			Ev (g, "BossCalabHeadGemMouth", 3f, "callAnimationMouth");
			Ev (g, "BossCalabHeadGemNose", 3f, "callAnimationEye");
			Ev (g, "BossCalabHeadDead", 1.5f, "dropChest");
			return g;
		}

		// 4: jumps and shakes the ground (a grounded hero is hit), then is stunned and bleeds above its gem limit
		static GameObject Dwarf(GameObject chest){
			GameObject g = BossPf ("BossDwarf", 4, 2.6f, 1, 2.9f, typeof(BossDwarf));
			BossDwarf b = g.GetComponent<BossDwarf> ();
			Sub ("shakeDust1", g).AddComponent<Animator> ();
			At ("GroundDetectorDwarf", 4, 1, g.transform);
			b.gemLimit = At ("gemLimit", 4, 3, g.transform);
			b.shakeDustTimeToEnd = 3;
			b.chest = chest.transform;
			StandIn.Wire (b);
			Ev (g, "BossDwarfBack", 0.5f, "endMeteorAttack");
			Ev (g, "BossDwarfDead", 1.5f, "dropChest");
			return g;
		}

		// 5: shoots webs straight or at two of the three lanes; a trapped hero on the floor is bitten
		static GameObject Spider(GameObject chest){
			GameObject g = BossPf ("BossGiantSpider", 4.7f, 2, 3, 1.85f, typeof(BossGiantSpider));
			BossGiantSpider b = g.GetComponent<BossGiantSpider> ();
			At ("SpiderWebPoint", 3.7f, 2, g.transform);
			b.objToThrow = Shot ("SpiderWeb", 0.6f, typeof(SpiderWeb));
			b.objList = new List<GameObject> ();
			b.chest = chest.transform;
			StandIn.Wire (b);
			Ev (g, "B_GiantSpiderAttack", 0.5f, "setReturn");
			Ev (g, "Defeated", 1.5f, "dropChest");
			return g;
		}

		// 6: calls a rain of crows (it bleeds while calling), throws feathers or dives at the hero
		static GameObject Crow(GameObject chest){
			GameObject g = BossPf ("BossBigCrow", 12, 5, 2.2f, 2.5f, typeof(BossBigCrow));
			BossBigCrow b = g.GetComponent<BossBigCrow> ();
			b.featherPos = At ("featherPos", 11.2f, 5, g.transform);
			b.featherObj = Shot ("CrowFeather", 0.5f, typeof(BigCrowFeather));
			b.crowRainObj = Shot ("CrowRain", 0.8f, typeof(EnemyCrow), "crowDeadHit", "kill");
			b.crowRainObj.GetComponent<EnemyCrow> ().isCrowForRain = true;
			b.objList = new List<GameObject> ();
			b.objListF = new List<GameObject> ();
			b.chest = chest.transform;
			StandIn.Wire (b);
			Ev (g, "BossBigCrowThrow", 0.5f, "throwFeather");
			Ev (g, "BossBigCrowDead", 1.5f, "dropChest");
			return g;
		}

		// 7: breathes fire balls or a big fire from its mouth (it bleeds there, left of its gem limit) or stamps the ground
		static GameObject Dragon(GameObject chest){
			GameObject g = BossPf ("BossDragon", 9.5f, 2.8f, 3, 2.4f, typeof(BossDragon));
			BossDragon b = g.GetComponent<BossDragon> ();
			At ("GroundDetectorDragon", 9.5f, 0.6f, g.transform);
			b.overlapHitUp = Sub ("overlapHitUp", g, false);
			b.overlapHitDown = Sub ("overlapHitDown", g, false);
			b.gemLimit = At ("gemLimit", 3.5f, 2.8f, g.transform);
			b.cloudEffct1 = Sub ("cloudEffct1", g, false);
			b.cloudEffct2 = Sub ("cloudEffct2", g, false);
			b.cloudEffct3 = Sub ("cloudEffct3", g, false);
			b.chestDropPos = At ("chestDropPos", 3, 1.5f, g.transform);
			b.attackPosUp = At ("attackPosUp", 2, 4, g.transform);
			b.attackPosDown = At ("attackPosDown", 1.7f, 1.6f, g.transform);
			b.bigFire = Shot ("DragonBigFire", 1.5f, typeof(DragonBigFire));
			b.bigFire.GetComponent<DragonBigFire> ().speed = 6;
			b.fireBall = Shot ("DragonFireBall", 0.5f, typeof(DragonFireBall), "FireBallDead", "deactivateFire");
			b.fireBall.GetComponent<DragonFireBall> ().force = 60;
			b.objList = new List<GameObject> ();
			b.objListM = new List<GameObject> ();
			b.endAttkTime = 3;
			b.bigFirePercent = 60;
			b.fireBallTime = 0.4f;
			b.fireBallShots = 4;
			b.chest = chest.transform;
			StandIn.Wire (b);
			Ev (g, "DragonPawUp", 1f, "hitGround");
			Ev (g, "DragonDead", 1.5f, "dropChest");
			return g;
		}

		// 8: Otylea, then Saghot: an orb to send back to them (retTimes returns leave them open), fakes (Saghot), a cone of
		// stars, a rain; each has a body box (tag BOSS) the orb comes back to.
		static GameObject Witch<T>(string name, GameObject chest) where T : MonoBehaviour {
			GameObject g = BossPf (name, 12, 3, 1, 1.6f, typeof(T), typeof(BossWitch), typeof(BossWitchRain));
			Box (Sub (name + "Body", g), 1, 1.6f, true).gameObject.tag = "BOSS";
			if (typeof(T) == typeof(BossOtylea)) At ("GroundDetectorOtylea", 12, 0.5f, g.transform);
			Set (g.GetComponent<T> (), "firePos", At ("firePos", 11.4f, 3, g.transform));
			Set (g.GetComponent<T> (), "firePosCone", At ("firePosCone", 11.4f, 3.2f, g.transform));
			Set (g.GetComponent<T> (), "channelingStar", Sub ("channelingStar", g, false));
			Set (g.GetComponent<T> (), "objToThrow", Orb<OtyleaReturnAttack> (name + "Orb", "OtyleaReturnAttkDead"));
			Set (g.GetComponent<T> (), "objList", new List<GameObject> ());
			Set (g.GetComponent<T> (), "retTimes", 2);
			Set (g.GetComponent<T> (), "stunTime", 3f);
			Set (g.GetComponent<T> (), "chest", chest.transform);
			BossWitch w = g.GetComponent<BossWitch> ();
			w.objToThrow = Shot (name + "Star", 0.5f, typeof(OtyleaStar));
			w.objList = new List<GameObject> ();
			BossWitchRain r = g.GetComponent<BossWitchRain> ();
			r.objToThrow = Shot (name + "Rain", 0.5f, typeof(MovementWitchRain));
			r.objList = new List<GameObject> ();
			if (g.GetComponent<Saghot> () != null) g.GetComponent<Saghot> ().fakeOrb = Orb<FakeReturnAttack> ("SaghotFakeOrb", "fakeReturnDead");
			StandIn.Wire (g.GetComponent<T> ());
			if (g.GetComponent<Saghot> () != null) {
				Ev (g, "BossSaghotReturnAttk", 0.6f, "startVolleyBall");
				Ev (g, "BossSaghotPenta", 0.3f, "summonPentagram", 2f, "shootConeInit");
				Ev (g, "BossSaghotDead", 0.5f, "fall", 1f, "defeated", 1.5f, "dropChest");
			} else {
				Ev (g, "BossOtyleaReturnAttk", 0.6f, "startVolleyBall");
				Ev (g, "BossOtyleaDead", 0.5f, "fall");
				// (her Update keeps her lying on the floor: the wake-up clip's events come on its first frame)
				Ev (g, "BossOtyleaWakeUp", 0, "playWakeUpSound");
				StandIn.OnAnimation (g, "BossOtyleaWakeUp", 0, "endTalk", 1);
			}
			return g;
		}

		static GameObject Orb<T>(string name, string dead) where T : MonoBehaviour {
			GameObject o = Shot (name, 0.6f, typeof(T), dead, "deactivate");
			Set (o.GetComponent<T> (), "sprHit", Sub ("sprHit", o));
			return o;
		}
	}
}
