/*
 * Fires bullets horizontally from startX to endX at the player's height, with semi-random pauses
 * between minBulletPeriod and maxBulletPeriod seconds. A bullet touching the collider named capra
 * stops all shooting, freezes the player and ends the game with die(0).
 */
using UnityEngine;
using EduUtils.Interface;
using DG.Tweening;
using DG.Tweening.Core;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Events;
using EduUtils.Common;

public class CapraShooter : MainGameScript {

    public JumperPlayer player;

    public float startX;
    public float endX;

    public ColliderEventSystem BulletPrefab;

    public float bulletSpeed;
    private float lastBullet = 0f;

    private ColliderEventSystem bullet;
    private Randomizer bulletTimeRandom;

    public bool sendBullets = true;

    public int minBulletPeriod = 5;

    public int maxBulletPeriod = 10;

    // Use this for initialization
    public void Start() {
        // The first draw sets the wait before the first bullet; Update reads it back through
        // getLastBlock and draws again after each shot.
        bulletTimeRandom = Randomizer.CreateRandomizer<SemiRandom>(this.minBulletPeriod, this.maxBulletPeriod);
        bulletTimeRandom.getRandom();
        lastBullet = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
        // For example, a draw of 7 means no bullet until 7 seconds after the last one. The early
        // returns below leave lastBullet unchanged, so a skipped shot is retried on every later
        // frame until the player is far enough, off a moving platform and standing still.
        if (Time.time >= lastBullet + bulletTimeRandom.randomRule.getLastBlock() && sendBullets) {
            Vector3 bulletStart = new Vector3(startX, player.transform.position.y + 0.9f);
            // not closer than 5 units
            if (Vector3.Distance(bulletStart, player.transform.position) < 5)
                return;
            if (player.transform.parent != null && player.gameObject.transform.parent.gameObject.GetComponent<Platform>().isMoving)
                return;
            if (player.jumping || player.falling || player.scared)
                return;
            bullet = Instantiate<ColliderEventSystem>(this.BulletPrefab);
            bullet.transform.position = bulletStart;
            Vector3 pos = new Vector3(endX, player.transform.position.y + 0.9f);
            // bulletSpeed is the tween duration in seconds, not a speed; destroyBullet removes the
            // bullet held in the field when the move completes.
            bullet.transform.DOMove(pos, bulletSpeed).SetEase(Ease.Linear).OnComplete(destroyBullet);
            bullet.TriggerEntered += bulletHitCapra;
            lastBullet = Time.time;
            bulletTimeRandom.getRandom();
        }
    }

    private void bulletHitCapra(ColliderEventSystem trigger, Collider2D other) {
        Debug.Log(other.name);
        if (other.name == "capra") {
            Debug.Log("Die");
            sendBullets = false;
            this.player.enabled = false;
            this.player.GetComponent<Rigidbody2D>().isKinematic = true;
            // KillAll stops every DOTween tween, including bullets and platform moves, so nothing
            // keeps moving after the loss.
            DOTween.KillAll();
            this.die(0);
        }
    }

    private void destroyBullet() {
        DestroyImmediate(bullet.gameObject);
    }

}
