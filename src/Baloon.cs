/*
 * Shows one randomly chosen child visual of a balloon and pops it on click. A mouse-down spawns a
 * particle effect, plays a sound, destroys the balloon and lowers the balloon count kept by
 * MainWoodLifter on the object named SCRIPT, the same count LiftableWood raises and caps.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Events;

public class Baloon : MonoBehaviour
{
	#region SerializeFields
	[SerializeField]public AudioClip popFX;
	[SerializeField] public ParticleSystemCleaner effectPrefab;
	#endregion //end Serialize Fields
	private SoundManager sManager;
	private SoundClip popFXClip;
	private List<GameObject> baloons = new List<GameObject>();
	/// <summary>
	/// Static, so every balloon draws from one shared sequence instead of each instance starting
	/// its own.
	/// </summary>
	private static Randomizer baloonRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, 5, false);

	#region Start
	private void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		popFXClip = sManager.addSound(popFX, "SFX");

		foreach (Transform child in this.transform) {
			baloons.Add (child.gameObject);
			child.gameObject.SetActive (false);
		}
		// The drawn value starts at 1, so subtracting 1 turns it into a child index; the balloon
		// needs as many children as the largest value drawn.
		baloons [baloonRandom.getRandom (false) - 1].SetActive (true);
		this.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.doMouseEvent;
	}
	#endregion //end Start

	#region doMouseEvent
	private void doMouseEvent(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_DOWN)
		{
            // A fixed point in the balloon's local space, converted to world space so the effect
            // follows its position, rotation and scale.
            Vector3 positionExplosion = this.transform.TransformPoint(new Vector3(0.001514435f, 1.38464f, 0f));
            GameObject.Instantiate(effectPrefab.gameObject, positionExplosion, default(Quaternion));
            sManager.Play(popFXClip);
            DestroyImmediate(this.gameObject.GetComponent<MouseEventSystem>());
            DestroyImmediate(this.gameObject);
            GameObject.Find("SCRIPT").GetComponent<MainWoodLifter>().countTheBaloons--;

        }
	}
	#endregion //end doMouseEvent
	

	#region Update
	void Update()
	{

	}
	#endregion //end Update
}
