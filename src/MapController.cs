/*
 * Holds references and settings for a map view: cameras, audio clips, a border texture and linked
 * controllers. The constructor here sets a few defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class MapController : MonoBehaviour
{
	public bool canInput;
	public bool canControl;
	private GameObject player;
	private GameObject player_camera;
	private GameObject player_uicamera;
	public Camera mapCamera;
	public AudioSource MapAudioSource;
	public AudioClip OpenSound;
	public AudioClip CloseSound;
	private float mapScale;
	private float adjustScale;
	public Texture borderTexture;
	public WeaponController weaponController;
	public SystemFlare systemFlare;
	public GameObject store;
	public GameObject arsenal;
	public GameObject message;
	private float rate;
	private float nextTime;
	
	/// <summary>
	/// Defaults are input enabled, a map scale of 5 and a rate of 0.1. Every other field keeps its
	/// type default until it is assigned.
	/// </summary>
	public MapController ()
	{
		this.canInput = true;
		this.mapScale = 5f;
		this.rate = 0.1f;
	}
}
