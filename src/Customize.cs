/*
 * Runs an upgrade screen where saved points and five stat levels are read from PlayerPrefs, and
 * prices and on-screen labels are derived from them. A coroutine then raycasts the pointer every
 * 0.1 seconds onto button objects. A hit on a stat button buys one level through paramUp, which
 * saves the new points and level, refreshes the fields and reloads the edit scene; Bt_ok loads
 * selectLv instead. The level fields, prices and point are shared state that init must fill before
 * any tap is handled.
 */
using System;
using UnityEngine;

[Serializable]
public class Customize : MonoBehaviour
{

	/// <summary>
	/// Set on the first sampled tick of a touch and cleared when no finger is down, so one press
	/// aims at the pointer only once.
	/// </summary>
	private bool oneTopFlg;
	private Ray ray;
	private RaycastHit hit;
	private Vector3 touchPos;
	private int lvLife;
	private int lvAtk;
	private int lvSpeed;
	private int lvJump;
	private int lvWire;
	private int ptLife;
	private int ptAtk;
	private int ptSpeed;
	private int ptJump;
	private int ptWire;
	private GameObject[] lvText;
	private GameObject[] ptText;
	private int point;
	private int maxLife;
	private int maxAtk;
	private int maxSpeed;
	private int maxJump;
	private int maxWire;
	public AudioSource se_up;
	public AudioSource se_ng;

	/// <summary>
	/// Level caps per stat. A stat at or above its cap shows "-" as its price, and its button does
	/// nothing.
	/// </summary>
	public Customize()
	{
		maxLife = 30;
		maxAtk = 3;
		maxSpeed = 15;
		maxJump = 20;
		maxWire = 30;
	}

	public System.Collections.IEnumerator Start()
	{
		init();
		settingAudio();
		// Taps are not sampled during the first half second after the scene starts.
		yield return new WaitForSeconds(0.5f);
		while (true)
		{
			if (Input.touchCount == 0)
				oneTopFlg = false;
			if (Input.touchCount >= 1 && !oneTopFlg)
			{
				// Only the first tick of a press aims at Input.mousePosition. Later ticks aim at
				// touchPos, which init sets to zero.
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				oneTopFlg = true;
			}
			else
				ray = Camera.main.ScreenPointToRay(touchPos);
			// 256 is 1 << 8, so only colliders on layer 8 within 100 units are hit.
			int layerMask = 256;
			if (Physics.Raycast(ray, out hit, 100, layerMask))
				hitObj();
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void Update()
	{
	}

	public void debugStatus()
	{
		PlayerPrefs.SetInt("point", 10000);
		PlayerPrefs.SetInt("lvLife", 1);
		PlayerPrefs.SetInt("lvAtk", 1);
		PlayerPrefs.SetInt("lvSpeed", 1);
		PlayerPrefs.SetInt("lvJump", 1);
		PlayerPrefs.SetInt("lvWire", 1);
	}

	public void init()
	{
		point = PlayerPrefs.GetInt("point", 0);
		getLv();
		setPt();
		get3dText(lvText, "Bile");
		get3dText(ptText, "BileIn");
		touchPos = Vector3.zero;
	}

	public void getLv()
	{
		// Missing keys default to level 1 and are written back, so paramUp, which reads the key
		// with no default, starts from 1 rather than 0.
		lvLife = PlayerPrefs.GetInt("lvLife", 1);
		lvAtk = PlayerPrefs.GetInt("lvAtk", 1);
		lvSpeed = PlayerPrefs.GetInt("lvSpeed", 1);
		lvJump = PlayerPrefs.GetInt("lvJump", 1);
		lvWire = PlayerPrefs.GetInt("lvWire", 1);
		PlayerPrefs.SetInt("lvLife", lvLife);
		PlayerPrefs.SetInt("lvAtk", lvAtk);
		PlayerPrefs.SetInt("lvSpeed", lvSpeed);
		PlayerPrefs.SetInt("lvJump", lvJump);
		PlayerPrefs.SetInt("lvWire", lvWire);
	}

	public void setPt()
	{
		// Attack is priced at ten times its level: lvAtk 1 gives getPt(10) = 50P, and lvAtk 2
		// gives getPt(20) = 100P.
		ptLife = getPt(lvLife);
		ptAtk = getPt(lvAtk * 10);
		ptSpeed = getPt(lvSpeed);
		ptJump = getPt(lvJump);
		ptWire = getPt(lvWire);
	}

	public int getPt(int m_lv)
	{
		// The price is 5 points per level, capped at 100. For example, level 3 costs 15P, and
		// level 20 or higher costs 100P.
		int pt = 5;
		pt *= m_lv;
		if (pt >= 100)
			pt = 100;
		return pt;
	}

	public void get3dText(GameObject[] m_objc, string m_tag)
	{
		// Labels are matched by object name among everything carrying the tag. Tagged objects with
		// other names are left as they are.
		m_objc = GameObject.FindGameObjectsWithTag(m_tag);
		int i = 0;
		while (i < m_objc.Length)
		{
			TextMesh textMesh = (TextMesh)m_objc[i].GetComponent("TextMesh");
			string objName = m_objc[i].name;
			if (objName == "Text_point")
			{
				textMesh.text = point + "P";
			}
			else
			{
				if (objName == "Text_life")
				{
					textMesh.text = "LIFE Lv." + lvLife;
				}
				else
				{
					if (objName == "Text_attack")
					{
						textMesh.text = "ATTACK Lv." + lvAtk;
					}
					else
					{
						if (objName == "Text_speed")
						{
							textMesh.text = "SPEED Lv." + lvSpeed;
						}
						else
						{
							if (objName == "Text_jump")
							{
								textMesh.text = "JUMP Lv." + lvJump;
							}
							else
							{
								if (objName == "Text_wire")
								{
									textMesh.text = "WIRE Lv." + lvWire;
								}
								else
								{
									if (objName == "Point_life")
									{
										if (isParamMax(lvLife, maxLife))
										{
											textMesh.text = "-";
										}
										else
										{
											textMesh.text = ptLife + "P";
										}
									}
									else
									{
										if (objName == "Point_attack")
										{
											if (isParamMax(lvAtk, maxAtk))
											{
												textMesh.text = "-";
											}
											else
											{
												textMesh.text = ptAtk + "P";
											}
										}
										else
										{
											if (objName == "Point_speed")
											{
												if (isParamMax(lvSpeed, maxSpeed))
												{
													textMesh.text = "-";
												}
												else
												{
													textMesh.text = ptSpeed + "P";
												}
											}
											else
											{
												if (objName == "Point_jump")
												{
													if (isParamMax(lvJump, maxJump))
													{
														textMesh.text = "-";
													}
													else
													{
														textMesh.text = ptJump + "P";
													}
												}
												else
												{
													if (objName == "Point_wire")
													{
														if (isParamMax(lvWire, maxWire))
														{
															textMesh.text = "-";
														}
														else
														{
															textMesh.text = ptWire + "P";
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			i++;
		}
	}

	public void hitObj()
	{
		string objName = hit.transform.gameObject.name;
		// A stat button starts a purchase only while its level is below the cap. The price passed
		// in is the one setPt computed for the current level.
		if (objName == "Bt_life")
		{
			if (!isParamMax(lvLife, maxLife))
				StartCoroutine(paramUp(point, ptLife, "lvLife"));
		}
		else
		{
			if (objName == "Bt_attack")
			{
				if (!isParamMax(lvAtk, maxAtk))
					StartCoroutine(paramUp(point, ptAtk, "lvAtk"));
			}
			else
			{
				if (objName == "Bt_speed")
				{
					if (!isParamMax(lvSpeed, maxSpeed))
						StartCoroutine(paramUp(point, ptSpeed, "lvSpeed"));
				}
				else
				{
					if (objName == "Bt_jump")
					{
						if (!isParamMax(lvJump, maxJump))
							StartCoroutine(paramUp(point, ptJump, "lvJump"));
					}
					else
					{
						if (objName == "Bt_wire")
						{
							if (!isParamMax(lvWire, maxWire))
								StartCoroutine(paramUp(point, ptWire, "lvWire"));
						}
						else
						{
							if (objName == "Bt_ok")
								Application.LoadLevel("selectLv");
						}
					}
				}
			}
		}
	}

	public System.Collections.IEnumerator paramUp(int m_v1, int m_v2, string m_up)
	{
		int tmpParam = PlayerPrefs.GetInt(m_up);
		// A purchase needs points at least equal to the price, so exactly enough leaves zero.
		// Otherwise only the refusal sound plays.
		if (m_v1 >= m_v2)
		{
			playSe(se_up.clip);
			PlayerPrefs.SetInt("point", point - m_v2);
			PlayerPrefs.SetInt(m_up, tmpParam + 1);
			// Refreshed at once, so a tap before the reload pays the new price from the new points.
			init();
			yield return new WaitForSeconds(0.3f);
			Application.LoadLevel("edit");
		}
		else
			playSe(se_ng.clip);
	}

	public bool isParamMax(int m_lv, int m_max)
	{
		return m_lv >= m_max;
	}

	public void settingAudio()
	{
		if (GetComponent(typeof(AudioSource)) == null)
			gameObject.AddComponent(typeof(AudioSource));
		audio.maxDistance = 200;
		audio.playOnAwake = false;
	}

	public void playSe(AudioClip m_clp)
	{
		// A new sound is skipped while one is still playing, so quick repeated taps don't stack
		// effects.
		if (audio.isPlaying)
			return;
		audio.clip = m_clp;
		audio.PlayOneShot(audio.clip);
	}

	public void Main()
	{
	}
}
