using UnityEngine;

/// <summary>
/// Plays the background music at GlobalMgr.audioBGMVolume, following the setting every frame, and
/// the level-up sound at GlobalMgr.audioOtherVolume.
/// </summary>
public class SoundMgr : MonoBehaviour {
	public AudioSource m_AudioSourceBGM;
	public AudioSource m_AudioSourceOther;
	public AudioClip m_AudioClipBGM;
	public AudioClip m_AudioClipLevelUp;
	private GlobalMgr globalMgrScript;

	void Start () {
		globalMgrScript = GameObject.Find("GameObjectGlobalMgr").GetComponent<GlobalMgr>();
		m_AudioSourceBGM.volume = globalMgrScript.audioBGMVolume;
		m_AudioSourceBGM.clip = m_AudioClipBGM;
		m_AudioSourceBGM.Play();
	}

	void Update () {
		m_AudioSourceBGM.volume = globalMgrScript.audioBGMVolume;
	}

	public void PlayerLevelUp()
	{
		m_AudioSourceOther.volume = globalMgrScript.audioOtherVolume;
		m_AudioSourceOther.clip = m_AudioClipLevelUp;
		m_AudioSourceOther.Play();
	}
}
