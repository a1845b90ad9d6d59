/*
 * Keeps one persistent sound manager that caches a sound source per name in three dictionaries
 * (background music, UI, voice), creating each on first play and parenting it under this object.
 * Mute flags and volumes are loaded from PlayerPrefsInfo by OnInitialize and pushed to each source
 * just before it plays. When a setting changes they are pushed to every cached source.
 * OnUpdateSave writes them back and OnUpdateCancel reloads them. Voice sources share the UI mute
 * flag and volume, while effect settings are forwarded to CSSoundController. Background music
 * tracks a current and a previous name so that starting a new track stops the old one.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LanvoTra;

public class CSSoundManager : TSingleton<CSSoundManager>
{
	#region FIELD

	/// <summary>
	/// This flag is only loaded, saved and exposed; OnUpdateMuteAll passes its value down to each
	/// channel but does not set it.
	/// </summary>
	bool m_IsMuteAll = false;
	bool m_IsMuteBGM = false;
	bool m_IsMuteUI = false;
	bool m_IsMuteEffect = false;

	float m_VolumeBGM = 1f;
	float m_VolumeUI = 1f;
	float m_VolumeEffect = 1f;

	/// <summary>
	/// Keys are whatever name the play call was given: a table name for OnPlaySoundBG, a resource
	/// name for OnPlaySoundBGDirectly and OnPlaySoundPrevBG. The same track reached both ways
	/// therefore gets two separate sources.
	/// </summary>
	Dictionary<string, CSSoundSource> m_DicSoundBGM = new Dictionary<string, CSSoundSource>();
	/// <summary>
	/// OnPlaySoundBG uses this as the name of the playing track and never sets m_CurrBGM. The
	/// Directly and Prev paths set m_CurrBGM and move its old value here.
	/// </summary>
	string m_PrevBGM = string.Empty;
	string m_CurrBGM = string.Empty;

	Dictionary<string, CSSoundSource> m_DicSoundUI = new Dictionary<string, CSSoundSource>();

	Dictionary<string, CSSoundSource> m_DicSoundVoice = new Dictionary<string, CSSoundSource>();

	/// <summary>
	/// Joined with a name in OnPlaySoundUIGroup to form the resource path of a sound group prefab.
	/// </summary>
	string m_SoundGroupPath = "External/UI/2D/Common/SoundUI/";

	#endregion FIELD

	#region PROPERTY

	public bool _IsMuteAll { get { return m_IsMuteAll; } }
	public bool _IsMuteBG { get { return m_IsMuteBGM; } }
	public bool _IsMuteUI { get { return m_IsMuteUI; } }
	public bool _IsMuteEF { get { return m_IsMuteEffect; } }

	public float _VolumeBG { get { return m_VolumeBGM; } }
	public float _VolumeUI { get { return m_VolumeUI; } }
	public float _VolumeEF { get { return m_VolumeEffect; } }

	#endregion PROPERTY

	#region METHOD_INIT

	/// <summary>
	/// FindObjectsOfType counts this object too, so more than one means another instance already
	/// exists and this one destroys itself; the survivor is kept across scene loads.
	/// </summary>
	protected override void Awake()
	{
		if (FindObjectsOfType<CSSoundManager>().Length > 1)
		{
			if (CSUtils.IsDebug())
				Debug.Log("Destroy CSSoundManager");

			GameObject.Destroy(gameObject);
		}
		else
		{
			GameObject.DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// Until this runs the fields keep their defaults (unmuted, volume 1), so it should be called
	/// before the first play or settings screen.
	/// </summary>
	public void OnInitialize()
	{
		m_IsMuteAll = PlayerPrefsInfo.Instance.GetSoundMuteAll();
		m_IsMuteBGM = PlayerPrefsInfo.Instance.GetSoundMuteBGM();
		m_IsMuteUI = PlayerPrefsInfo.Instance.GetSoundMuteUI();
		m_IsMuteEffect = PlayerPrefsInfo.Instance.GetSoundMuteEffect();

		m_VolumeBGM = PlayerPrefsInfo.Instance.GetSoundVolumeBGM();
		m_VolumeUI = PlayerPrefsInfo.Instance.GetSoundVolumeUI();
		m_VolumeEffect = PlayerPrefsInfo.Instance.GetSoundVolumeEffect();
	}

	#endregion METHOD_INIT

	#region METHOD_SOUNDCONTROL

	public void OnUpdatePauseAll()
	{
		OnUpdatePauseBG();
		OnUpdatePauseUI();
		OnUpdatePauseEffect();

		OnUpdatePauseUIGroup();
		OnUpdatePauseVoice();
	}

	public void OnUpdateResumeAll()
	{
		OnUpdateResumeBG();
		OnUpdateResumeUI();
		OnUpdateResumeEffect();

		OnUpdateResumeUIGroup();
		OnUpdateResumeVoice();
	}

	public void OnUpdateStopAll()
	{
		OnUpdateStopBG();
		OnUpdateStopUI();
		OnUpdateStopEffect();

		OnUpdateStopUIGroup();
		OnUpdateStopVoice();
	}

	public void OnUpdateMuteAll(bool a_IsMute)
	{
		OnUpdateMuteBG(a_IsMute);
		OnUpdateMuteVoice(a_IsMute);
		OnUpdateMuteUI(a_IsMute);
		OnUpdateMuteEffect(a_IsMute);

		OnUpdateMuteUIGroup(a_IsMute);
	}

	public void OnUpdateVolumeAll(float a_Volume)
	{
		OnUpdateVolumeBG(a_Volume);
		// Voice runs before UI here too: OnUpdateVolumeVoice compares against m_VolumeUI, so once
		// OnUpdateVolumeUI has stored a_Volume the voice sources would be skipped.
		OnUpdateVolumeVoice(a_Volume);
		OnUpdateVolumeUI(a_Volume);
		OnUpdateVolumeEffect(a_Volume);

		OnUpdateVolumeUIGroup(a_Volume);
	}

	/// <summary>
	/// Only these seven values are stored; voice has no separate setting because it follows the UI
	/// values.
	/// </summary>
	public void OnUpdateSave()
	{
		PlayerPrefsInfo.Instance.SetSoundMuteAll(m_IsMuteAll);
		PlayerPrefsInfo.Instance.SetSoundMuteBGM(m_IsMuteBGM);
		PlayerPrefsInfo.Instance.SetSoundMuteUI(m_IsMuteUI);
		PlayerPrefsInfo.Instance.SetSoundMuteEffect(m_IsMuteEffect);

		PlayerPrefsInfo.Instance.SetSoundVolumeBGM(m_VolumeBGM);
		PlayerPrefsInfo.Instance.SetSoundVolumeUI(m_VolumeUI);
		PlayerPrefsInfo.Instance.SetSoundVolumeEffect(m_VolumeEffect);
	}

	/// <summary>
	/// Discards unsaved changes by reloading the persisted values into the fields and applying
	/// them again to the cached sources.
	/// </summary>
	public void OnUpdateCancel()
	{
		OnInitialize();

		foreach (var data in m_DicSoundBGM)
		{
			OnSetDataSoundBG(data.Key);
		}
		foreach (var data in m_DicSoundUI)
		{
			OnSetDataSoundUI(data.Key);
		}
		foreach (var data in m_DicSoundVoice)
		{
			OnSetDataSoundVoice(data.Key);
		}

		// Effect sounds have no cached sources here, so the reloaded values go straight to
		// CSSoundController.
		CSSoundController.Instance.OnUpdateMuteEffect(m_IsMuteEffect);
		CSSoundController.Instance.OnUpdateEffectVolume(m_VolumeEffect);
	}

	#endregion METHOD_SOUNDCONTROL

	#region METHOD_SOUND BG

	/// <summary>
	/// Swaps back to m_PrevBGM. The old current track is stopped and becomes the new previous one,
	/// so two calls in a row toggle between the two tracks. Sources created here use the
	/// resource-name overload with looping on.
	/// </summary>
	public void OnPlaySoundPrevBG()
	{
		string l_SoundName = this.m_PrevBGM;

		if (!m_DicSoundBGM.ContainsKey(l_SoundName))
		{
			CSSoundSource l_SoundSource = new CSSoundSource();
			if (l_SoundSource != null)
			{
				GameObject l_Obj = l_SoundSource.CreateSound(l_SoundName, true);
				// A source is added only if CreateSound returned an object, so a failed load
				// leaves no entry and the play step below is skipped.
				if (l_Obj != null)
				{
					l_Obj.transform.parent = this.transform;
					m_DicSoundBGM.Add(l_SoundName, l_SoundSource);
				}
			}
		}

		if (m_DicSoundBGM.ContainsKey(l_SoundName))
		{
			OnSetDataSoundBG(l_SoundName);

			if(!string.IsNullOrEmpty(m_CurrBGM) && m_CurrBGM != l_SoundName)
			{
				
				ISound l_ISound = m_DicSoundBGM[m_CurrBGM];
				if(l_ISound != null)
				{
					l_ISound.Stop();
				}

				m_PrevBGM = m_CurrBGM;
			}

			ISound l_Sound = m_DicSoundBGM[l_SoundName];
			if (l_Sound != null)
			{
				l_Sound.Pause();
				l_Sound.Play();
			}

			m_CurrBGM = l_SoundName;
		}
	}

	public void OnPlaySoundBG(string a_Name)
	{
		// Only names that CSDicDataManager maps to an index above zero are played; any other name
		// returns with nothing changed.
		long l_SoundIndex = TSingleton<CSDicDataManager>.Instance.GetSoundIndex(a_Name);
		if (l_SoundIndex > 0)
		{
			//1. 사운드를 생성한다
			if (!m_DicSoundBGM.ContainsKey(a_Name))
			{
				CSSoundSource l_SoundSource = new CSSoundSource();
				if (l_SoundSource != null)
				{
					GameObject l_Obj = l_SoundSource.CreateSound(l_SoundIndex);
					if (l_Obj != null)
					{
						l_Obj.transform.parent = this.transform;
						m_DicSoundBGM.Add(a_Name, l_SoundSource);
					}
				}
			}

			//2. 사운드를 실행한다
			if (m_DicSoundBGM.ContainsKey(a_Name))
			{
				OnSetDataSoundBG(a_Name);

				// Example: after OnPlaySoundBGDirectly("A") set m_CurrBGM to A, OnPlaySoundBG("B")
				// stops A here and clears m_CurrBGM.
				if (!string.IsNullOrEmpty(m_CurrBGM) && m_CurrBGM != a_Name)
				{
					ISound l_CurrSound = m_DicSoundBGM[m_CurrBGM];
					if (l_CurrSound != null)
					{
						l_CurrSound.Stop();
					}

					m_CurrBGM = string.Empty;
				}

				// Example: m_PrevBGM is A and the call is for B. A is stopped, B plays now and
				// again 0.1 s later, and m_PrevBGM becomes B. A second call for B finds the names
				// equal and only pauses and replays B.
				bool l_IsIdenticalSound = false;
				if (!string.IsNullOrEmpty(m_PrevBGM))
				{
					if (!m_PrevBGM.Equals(a_Name))
					{
						ISound l_Sound = m_DicSoundBGM[m_PrevBGM];
						if (l_Sound != null)
						{
							l_Sound.Stop();
						}
					}
					else
					{
						l_IsIdenticalSound = true;
					}
				}

				if (!l_IsIdenticalSound)
				{
					ISound l_Sound = m_DicSoundBGM[a_Name];
					if (l_Sound != null)
					{
						m_PrevBGM = a_Name;
						l_Sound.Play();
						// LeanTween ties this delayed Pause and Play to this GameObject; it runs
						// 0.1 seconds after the first Play.
						LeanTween.delayedCall(gameObject, 0.1f, () =>
						{
							l_Sound.Pause();
							l_Sound.Play();		
						});
					}
				}
				else
				{
					ISound l_Sound = m_DicSoundBGM[a_Name];
					if (l_Sound != null)
					{
						l_Sound.Pause();
						l_Sound.Play();
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays a track by resource name. If it is already m_CurrBGM nothing restarts; otherwise the
	/// current track is stopped and kept as previous.
	/// </summary>
	public void OnPlaySoundBGDirectly(string a_FullName)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Prev :" + m_PrevBGM + " Current :"+a_FullName);

		if (!m_DicSoundBGM.ContainsKey(a_FullName))
		{
			CSSoundSource l_SoundSource = new CSSoundSource();
			if (l_SoundSource != null)
			{
				GameObject l_Obj = l_SoundSource.CreateSound(a_FullName, true);
				if (l_Obj != null)
				{
					l_Obj.transform.parent = this.transform;
					m_DicSoundBGM.Add(a_FullName, l_SoundSource);
				}
			}
		}

		if (m_DicSoundBGM.ContainsKey(a_FullName))
		{
			OnSetDataSoundBG(a_FullName);

			if(!string.IsNullOrEmpty(m_CurrBGM) && m_CurrBGM != a_FullName)
			{
				ISound l_Sound = m_DicSoundBGM[m_CurrBGM];
				if (l_Sound != null)
				{
					l_Sound.Stop();
				}

				m_PrevBGM = m_CurrBGM;
			}

			if (m_CurrBGM != a_FullName)
			{
				ISound l_Sound = m_DicSoundBGM[a_FullName];
				if (l_Sound != null)
				{
					// The track is paused now and actually started 0.1 s later, while m_CurrBGM is
					// updated at once. A second call within that time already sees it as current
					// and does nothing.
					l_Sound.Pause();
					LeanTween.delayedCall(gameObject, 0.1f, () =>
					{
						l_Sound.Pause();
						l_Sound.Play();		
					});
				}

				m_CurrBGM = a_FullName;
			}
		}
	}

	/// <summary>
	/// m_PrevBGM is cleared whichever track is stopped, m_CurrBGM only when it names this track.
	/// The source stays cached for a later play.
	/// </summary>
	public void OnStopSoundBG(string a_Name)
	{
		if (m_DicSoundBGM.ContainsKey(a_Name))
		{
			ISound l_Sound = m_DicSoundBGM[a_Name];
			if (l_Sound != null)
			{
				m_PrevBGM = string.Empty;
				if (m_CurrBGM == a_Name)
				{
					m_CurrBGM = string.Empty;
				}
				l_Sound.Stop();
			}
		}
	}

	public void OnDestroySoundBG(string a_Name)
	{
		if (m_DicSoundBGM.ContainsKey(a_Name))
		{
			// The source is destroyed and its key removed, so later plays of this name create a
			// new source.
			if (m_DicSoundBGM[a_Name] != null)
			{
				m_DicSoundBGM[a_Name].DestroySound();
			}

			m_DicSoundBGM.Remove(a_Name);

			if (m_CurrBGM == a_Name)
			{
				m_CurrBGM = string.Empty;
			}
			if (m_PrevBGM == a_Name)
			{
				m_PrevBGM = string.Empty;
			}
		}
	}

	/// <summary>
	/// Pushes the stored BGM mute and volume onto one source. The play methods call this first so
	/// that sources created after a setting changed still get the current values.
	/// </summary>
	public void OnSetDataSoundBG(string a_Name)
	{
		if (m_DicSoundBGM.ContainsKey(a_Name))
		{
			ISound l_Sound = m_DicSoundBGM[a_Name];
			if (l_Sound != null)
			{
				l_Sound.Mute(m_IsMuteBGM);
				l_Sound.Volume(m_VolumeBGM);
			}
		}
	}

	public void OnUpdatePauseBG()
	{
		foreach (var data in m_DicSoundBGM)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Pause();
			}
		}
	}

	public void OnUpdateResumeBG()
	{
		foreach (var data in m_DicSoundBGM)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Resume();
			}
		}
	}

	/// <summary>
	/// Clears only m_CurrBGM; m_PrevBGM keeps its name, so OnPlaySoundPrevBG can bring that track
	/// back afterwards.
	/// </summary>
	public void OnUpdateStopBG()
	{
		m_CurrBGM = string.Empty;

		foreach (var data in m_DicSoundBGM)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Stop();
			}
		}
	}

	public void OnUpdateMuteBG(bool a_IsMute)
	{
		// Sources are touched only when the flag actually changes; passing the stored value does
		// nothing.
		if (m_IsMuteBGM != a_IsMute)
		{
			m_IsMuteBGM = a_IsMute;

			foreach (var data in m_DicSoundBGM)
			{
				ISound l_Sound = data.Value;
				if (l_Sound != null)
				{
					l_Sound.Mute(a_IsMute);
				}
			}
		}
	}

	public void OnUpdateVolumeBG(float a_Volume)
	{
		if (m_VolumeBGM != a_Volume)
		{
			m_VolumeBGM = a_Volume;

			foreach (var data in m_DicSoundBGM)
			{
				ISound l_Sound = data.Value;
				if (l_Sound != null)
				{
					l_Sound.Volume(a_Volume);
				}
			}
		}
	}

	#endregion METHOD_SOUND BG

	#region METHOD_SOUND UI

	/// <summary>
	/// Sources from a clip are keyed by clip.name, so a second clip with the same name plays the
	/// first cached source. a_IsLoop only takes effect when the source is created. A null clip
	/// returns at once.
	/// </summary>
	public void OnPlaySoundClip(AudioClip clip, bool a_IsLoop = false)
	{
		if (clip == null) return;
		//1. 사운드를 생성한다
		if (!m_DicSoundUI.ContainsKey(clip.name))
		{
			CSSoundSource l_SoundSource = new CSSoundSource();
			if (l_SoundSource != null)
			{
				GameObject l_Obj = l_SoundSource.CreateSound(clip, a_IsLoop);
				if (l_Obj != null)
				{
					l_Obj.transform.parent = this.transform;
					m_DicSoundUI.Add(clip.name, l_SoundSource);
				}
			}
		}
		
		//2. 사운드를 실행한다
		if (m_DicSoundUI.ContainsKey(clip.name))
		{
			OnSetDataSoundUI(clip.name);
			ISound l_Sound = m_DicSoundUI[clip.name];
			if (l_Sound != null)
			{
				l_Sound.Play();
			}
		}
	}
	
	/// <summary>
	/// Works like OnPlaySoundClip but loads by resource name; a_IsLoop again applies only when that
	/// name's source is first created.
	/// </summary>
	public void OnPlaySoundUIDirection(string a_FullName, bool a_IsLoop = false)
	{
		//1. 사운드를 생성한다
		if (!m_DicSoundUI.ContainsKey(a_FullName))
		{
			CSSoundSource l_SoundSource = new CSSoundSource();
			if (l_SoundSource != null)
			{
				GameObject l_Obj = l_SoundSource.CreateSound(a_FullName, a_IsLoop);
				if (l_Obj != null)
				{
					l_Obj.transform.parent = this.transform;
					m_DicSoundUI.Add(a_FullName, l_SoundSource);
				}
			}
		}
		
		//2. 사운드를 실행한다
		if (m_DicSoundUI.ContainsKey(a_FullName))
		{
			OnSetDataSoundUI(a_FullName);
			ISound l_Sound = m_DicSoundUI[a_FullName];
			if (l_Sound != null)
			{
				l_Sound.Play();
			}
		}
	}
	
	/// <summary>
	/// Table-driven UI sound: the name must map to an index above zero in CSDicDataManager, and the
	/// cached source is keyed by that name.
	/// </summary>
	public void OnPlaySoundUI(string a_Name)
	{
		long l_SoundIndex = TSingleton<CSDicDataManager>.Instance.GetSoundIndex(a_Name);
		if (l_SoundIndex > 0)
		{
			//1. 사운드를 생성한다
			if (!m_DicSoundUI.ContainsKey(a_Name))
			{
				CSSoundSource l_SoundSource = new CSSoundSource();
				if (l_SoundSource != null)
				{
					GameObject l_Obj = l_SoundSource.CreateSound(l_SoundIndex);
					if (l_Obj != null)
					{
						l_Obj.transform.parent = this.transform;
						m_DicSoundUI.Add(a_Name, l_SoundSource);
					}
				}
			}

			//2. 사운드를 실행한다
			if (m_DicSoundUI.ContainsKey(a_Name))
			{
				OnSetDataSoundUI(a_Name);
				ISound l_Sound = m_DicSoundUI[a_Name];
				if (l_Sound != null)
				{
					l_Sound.Play();
				}
			}
		}
	}
	
	public void OnStopSoundUI(string a_Name)
	{
		if (m_DicSoundUI.ContainsKey(a_Name))
		{
			ISound l_Sound = m_DicSoundUI[a_Name];
			if (l_Sound != null)
			{
				l_Sound.Stop();
			}
		}
	}

	/// <summary>
	/// Removing the entry means the next play of this name builds a new source, which is also the
	/// only way a different loop flag can apply to it.
	/// </summary>
	public void OnDestroySoundUI(string a_Name)
	{
		if (m_DicSoundUI.ContainsKey(a_Name))
		{
			if (m_DicSoundUI[a_Name] != null)
			{
				m_DicSoundUI[a_Name].DestroySound();
			}

			m_DicSoundUI.Remove(a_Name);
		}
	}

	public void OnSetDataSoundUI(string a_Name)
	{
		if (m_DicSoundUI.ContainsKey(a_Name))
		{
			ISound l_Sound = m_DicSoundUI[a_Name];
			if (l_Sound != null)
			{
				l_Sound.Mute(m_IsMuteUI);
				l_Sound.Volume(m_VolumeUI);
			}
		}
	}

	public void OnUpdatePauseUI()
	{
		foreach (var data in m_DicSoundUI)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Pause();
			}
		}
	}

	public void OnUpdateResumeUI()
	{
		foreach (var data in m_DicSoundUI)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Resume();
			}
		}
	}

	public void OnUpdateStopUI()
	{
		foreach (var data in m_DicSoundUI)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Stop();
			}
		}
	}

	public void OnUpdateMuteUI(bool a_IsMute)
	{
		if (m_IsMuteUI != a_IsMute)
		{
			m_IsMuteUI = a_IsMute;

			foreach (var data in m_DicSoundUI)
			{
				ISound l_Sound = data.Value;
				if (l_Sound != null)
				{
					l_Sound.Mute(a_IsMute);
				}
			}
		}
	}

	public void OnUpdateVolumeUI(float a_Volume)
	{
		if (m_VolumeUI != a_Volume)
		{
			m_VolumeUI = a_Volume;

			foreach (var data in m_DicSoundUI)
			{
				ISound l_Sound = data.Value;
				if (l_Sound != null)
				{
					l_Sound.Volume(a_Volume);
				}
			}
		}
	}

	#endregion METHOD_SOUND UI

	#region METHOD_SOUND VOICE

	/// <summary>
	/// Plays a voice line by resource name and returns the cached source so the caller can hold or
	/// stop it. Sources are keyed by full name, and they loop only as set on creation.
	/// </summary>
	public CSSoundSource OnPlaySoundVoiceDirectly(string a_FullName, bool a_IsLoop = false)
	{
		CSSoundSource l_SoundSource = null;

		//1. 사운드를 생성한다
		if (!m_DicSoundVoice.ContainsKey(a_FullName))
		{
			l_SoundSource = new CSSoundSource();
			if (l_SoundSource != null)
			{
				GameObject l_Obj = l_SoundSource.CreateSound(a_FullName, a_IsLoop);
				if (l_Obj != null)
				{
					l_Obj.transform.parent = this.transform;
					m_DicSoundVoice.Add(a_FullName, l_SoundSource);
				}
			}
		}
		
		//2. 사운드를 실행한다
		if (m_DicSoundVoice.ContainsKey(a_FullName))
		{
			OnSetDataSoundVoice(a_FullName);
			l_SoundSource = m_DicSoundVoice[a_FullName];
			if (l_SoundSource != null)
			{
				l_SoundSource.Play();
			}
		}

		return l_SoundSource;
	}

	public void OnStopSoundVoice(string a_Name)
	{
		if (m_DicSoundVoice.ContainsKey(a_Name))
		{
			ISound l_Sound = m_DicSoundVoice[a_Name];
			if (l_Sound != null)
			{
				l_Sound.Stop();
			}
		}
	}
	
	public void OnDestroySoundVoice(string a_Name)
	{
		if (m_DicSoundVoice.ContainsKey(a_Name))
		{
			if (m_DicSoundVoice[a_Name] != null)
			{
				m_DicSoundVoice[a_Name].DestroySound();
			}

			// As for BGM and UI, the entry is removed on destroy, so the next play of the name
			// creates a fresh source.
			m_DicSoundVoice.Remove (a_Name);
		}
	}
	
	/// <summary>
	/// Voice has no mute or volume of its own; it takes the UI values.
	/// </summary>
	public void OnSetDataSoundVoice(string a_Name)
	{
		if (m_DicSoundVoice.ContainsKey(a_Name))
		{
			ISound l_Sound = m_DicSoundVoice[a_Name];
			if (l_Sound != null)
			{
				l_Sound.Mute(m_IsMuteUI);
				l_Sound.Volume(m_VolumeUI);
			}
		}
	}
	
	public void OnUpdatePauseVoice()
	{
		foreach (var data in m_DicSoundVoice)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Pause();
			}
		}
	}
	
	public void OnUpdateResumeVoice()
	{
		foreach (var data in m_DicSoundVoice)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Resume();
			}
		}
	}
	
	public void OnUpdateStopVoice()
	{
		foreach (var data in m_DicSoundVoice)
		{
			ISound l_Sound = data.Value;
			if (l_Sound != null)
			{
				l_Sound.Stop();
			}
		}
	}
	
	public void OnUpdateMuteVoice(bool a_IsMute)
	{
		// The comparison is with the UI flag, so OnUpdateMuteAll calls this before the UI flag
		// is set to a_IsMute.
		if (m_IsMuteUI != a_IsMute)
		{
			foreach (var data in m_DicSoundVoice)
			{
				ISound l_Sound = data.Value;
				if (l_Sound != null)
				{
					l_Sound.Mute(a_IsMute);
				}
			}
		}
	}
	
	public void OnUpdateVolumeVoice(float a_Volume)
	{
		// Compares with m_VolumeUI and leaves it unchanged, so voice sources update only when the
		// value differs from the stored UI volume.
		if (m_VolumeUI != a_Volume)
		{
			foreach (var data in m_DicSoundVoice)
			{
				ISound l_Sound = data.Value;
				if (l_Sound != null)
				{
					l_Sound.Volume(a_Volume);
				}
			}
		}
	}

	#endregion METHOD_SOUND VOICE

	#region METHOD_SOUND UI_GROUP

	/// <summary>
	/// Instantiates a sound group prefab from m_SoundGroupPath plus a_Name through ResourceMgr. It
	/// applies the UI mute and volume to its CSSoundGroupController once. The instance is not
	/// stored in any dictionary here.
	/// </summary>
	public void OnPlaySoundUIGroup(string a_Name, int group = 0)
	{
		string l_FullPath = m_SoundGroupPath + a_Name;
		GameObject l_Obj = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(l_FullPath);
		if (l_Obj != null)
		{
			CSSoundGroupController l_Controller = l_Obj.GetComponent<CSSoundGroupController>();
			if (l_Controller != null)
			{
				l_Controller.OnUpdateMute(m_IsMuteUI);
				l_Controller.OnUpdateVolume(m_VolumeUI);
			}
		}
	}

	public void OnUpdatePauseUIGroup()
	{
	}

	public void OnUpdateResumeUIGroup()
	{
	}

	public void OnUpdateStopUIGroup()
	{
	}

	public void OnUpdateMuteUIGroup(bool a_IsMute)
	{
	}

	public void OnUpdateVolumeUIGroup(float a_Volume)
	{
	}
	
	#endregion

	#region METHOD_SOUND EFFECT

	public void OnUpdatePauseEffect()
	{
	}
	
	public void OnUpdateResumeEffect()
	{
	}
	
	public void OnUpdateStopEffect()
	{
	}
	
	/// <summary>
	/// Stores the flag and forwards it to CSSoundController only when it differs from the stored
	/// value.
	/// </summary>
	public void OnUpdateMuteEffect(bool a_IsMute)
	{
		if(m_IsMuteEffect != a_IsMute)
		{
			m_IsMuteEffect = a_IsMute;
			CSSoundController.Instance.OnUpdateMuteEffect(a_IsMute);
		}
	}
	
	public void OnUpdateVolumeEffect(float a_Volume)
	{
		if(m_VolumeEffect != a_Volume)
		{
			m_VolumeEffect = a_Volume;
			CSSoundController.Instance.OnUpdateEffectVolume(a_Volume);
		}
	}

	#endregion

	#region METHOD_UTIL

	/// <summary>
	/// Adds to a_List a delegate that calls OnPlaySoundUI with a_Name, bound by method name, so
	/// renaming OnPlaySoundUI breaks it without a compile error. An equal delegate already in the
	/// list is removed first so that repeated calls do not register it twice.
	/// </summary>
	public void EventCallSoundUI(List<EventDelegate> a_List, string a_Name)
	{
		EventDelegate l_EventDelegate;
		l_EventDelegate = new EventDelegate(this, "OnPlaySoundUI");
		l_EventDelegate.parameters[0] = new EventDelegate.Parameter();
		l_EventDelegate.parameters[0].value = a_Name;
		if (a_List.Contains(l_EventDelegate)) a_List.Remove(l_EventDelegate);
		EventDelegate.Add(a_List, l_EventDelegate);
	}

	#endregion
}
