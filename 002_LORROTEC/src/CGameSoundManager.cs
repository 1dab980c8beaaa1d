/*
 * Plays, stops and adjusts sounds from a list of entries, each pairing a sound type with a clip,
 * an audio source, a loop flag and a category. Most operations scan that list by type. Playing and
 * volume lookups take the first usable entry, while stopping and fading act on every match. The
 * music and effect toggles are written to PlayerPrefs as soon as they are set and restored in
 * Awake, together with the selected background track. ToggleMusic stops the current track, cycles
 * to the next one, starts it and saves the choice.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LORROTEC;

/// <summary>
/// Several entries may share a type; lookups below scan in list order.
/// </summary>
[System.Serializable]
public class Sound
{
	public SoundType m_type;
	public AudioClip m_clip;
	public bool m_bLoop;
	public AudioSource m_Source;
	public TweenVolume fadeVolume;
	public ESoundCategory m_SoundCategory;	
	/// <summary>
	/// Volume stored by SetVolume while sound is off; only that method writes it.
	/// </summary>
	public float m_fEarlierVolume = 1.0f;
}

public class CGameSoundManager : CIGGameManager
{
	[Serializable]
	public enum CommentaryType
	{
		four,		
		six,
		caught,
		bowled,
		wideball,
		lbw,
		runout,
		hattrick,
		noball,
		byerun,
		freehit,
		win,
		lose,
		draw,
		halfcentury,
		century,
		doublecentury,
		teamhalfcentury,
		teamcentury,
		teamdoublecentury,
		teamtripelcentury,
		onerun,
		tworun,
		treerun,
		batsmenentry,
		newbatsmenentry,
		fieldersenrty,
		tournamentwin,
		dotball,
		goodfielding
	}
	
	
	/// <summary>
	/// The constructor sets this, so it holds the most recently constructed manager;
	/// GetSoundManagerInstance creates one with new only when it is null.
	/// </summary>
	public static CGameSoundManager s_SoundManager;
		
	public List<Sound> m_Sounds;
	private List<Sound> m_SoundsBGnAmbient = new List<Sound>();
	
	private SoundType m_SelectedBackgroundMusic = SoundType.mus_cytera_pro_cricket_menu;
	private bool isSoundEnabled = true;
	private bool isMusicEnabled = true; 
	private int m_SelectedMusicTrack;
	private int m_noOfMusicTracks = 4;
	
	CGameSoundManager() 
	{
		s_SoundManager = this;
	}
	
	void Awake()
	{
		for(int i = 0; i < m_Sounds.Count; i++)
		{			
			
			if( m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
			{
				m_SoundsBGnAmbient.Add(m_Sounds[i]);
			}
		}
		// Runs last in Awake so the saved toggles and track replace the field defaults.
		RestoreSoundSettings();
	}
	
	private void RestoreSoundSettings()
	{
		// Enum.Parse throws if the stored name is not a SoundType member; with no saved key the
		// default track name is parsed.
		m_SelectedBackgroundMusic = (SoundType)Enum.Parse(typeof(SoundType), PlayerPrefs.GetString("SelectedMusic", SoundType.mus_cytera_pro_cricket_menu.ToString()));
		m_SelectedMusicTrack = PlayerPrefs.GetInt("SelectedMusicIndex", 0);
		
		// Assigning through the properties also runs their setters, so restoring writes the same
		// values back to PlayerPrefs.
		if(PlayerPrefs.GetInt("MusicOn", 1) == 1)
		{
			m_PlayMusic = true;
		}
		else
		{
			m_PlayMusic = false;
		}
		
		if(PlayerPrefs.GetInt("SoundOn", 1) == 1)
		{
			m_PlaySound = true;
		}
		else
		{
			m_PlaySound = false;
		}
	}
	
	public static CGameSoundManager GetSoundManagerInstance()
	{		
		if( s_SoundManager == null)
		{		
			s_SoundManager = new CGameSoundManager();
		}
				
		return s_SoundManager;
	}
	
	/// <summary>
	/// Both setters persist at once, storing 1 or 0 under their key on every assignment.
	/// </summary>
	public bool m_PlaySound
	{
		get
		{
			return isSoundEnabled;
		}
		set
		{
			isSoundEnabled = value;
			if(isSoundEnabled)
			{
				PlayerPrefs.SetInt("SoundOn", 1);
			}
			else
			{
				PlayerPrefs.SetInt("SoundOn", 0);
			}
			
		}
	}
	
	public bool m_PlayMusic
	{
		get
		{
			return isMusicEnabled;
		}
		set
		{
			isMusicEnabled = value;
			if(isMusicEnabled)
			{
				PlayerPrefs.SetInt("MusicOn", 1);
			}
            else
            {
				PlayerPrefs.SetInt("MusicOn", 0);				
			}
		}
	}
	

	public void PlaySound(SoundType a_Type, float a_Volume = 1.0f, float a_Pitch = 1.0f)
	{
		for(int i = 0; i < m_Sounds.Count; i++)
		{								
			if( m_Sounds[i].m_type == a_Type && m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
			{				
				// && binds tighter than ||, so this reads (music entry and music on) or (effect
				// entry and sound on); an entry of any other category never plays.
				if((m_Sounds[i].m_SoundCategory == ESoundCategory.MUSIC)  &&  m_PlayMusic == true ||  m_Sounds[i].m_SoundCategory == ESoundCategory.EFFECT &&  m_PlaySound == true)
				{														
					// A looping entry is skipped when its type's first source is already playing,
					// and the scan goes on, so a later entry of the same type may still play.
					if(m_Sounds[i].m_bLoop == true && GetAudioSource(m_Sounds[i].m_type).isPlaying)
					{
						continue;
					}
					
					m_Sounds[i].m_Source.clip = m_Sounds[i].m_clip;
					m_Sounds[i].m_Source.loop = m_Sounds[i].m_bLoop;
					// Volume and pitch come from the arguments, overwriting whatever the source
					// had.
					m_Sounds[i].m_Source.volume = a_Volume;
					m_Sounds[i].m_Source.pitch = a_Pitch;
					m_Sounds[i].m_Source.Play();
					// Only the first playable entry is started.
					break;					
				}
			}
		}
	}

	public void PlaySound(SoundType a_Type, Vector3 a_AudioSourcePos)
	{
			
		for(int i = 0; i < m_Sounds.Count; i++)
		{	
			// Matching needs only a source, so the move happens even when the nested call finds no
			// playable entry.
			if( m_Sounds[i].m_type == a_Type && m_Sounds[i].m_Source != null)
			{				
				// Moves the source of the first entry of this type that has one, then plays with
				// default volume and pitch.
				m_Sounds[i].m_Source.transform.position = a_AudioSourcePos;
				PlaySound(a_Type);	
				break;
			}
		}
				
	}

	
	public void PlayBackgroundMusic()
	{		
		PlaySound(m_SelectedBackgroundMusic);
	}
	
	public void StopBackgroundMusic()
	{		
		StopSound(m_SelectedBackgroundMusic);
	}
	
	public void StopSound(SoundType a_Type)
	{
		// Unlike PlaySound, this stops every matching entry and clears its clip and loop flag.
		for(int i = 0; i < m_Sounds.Count; i++)
		{		
			if( m_Sounds[i].m_type == a_Type && m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
			{				
				m_Sounds[i].m_Source.Stop();
				m_Sounds[i].m_Source.clip = null;
				m_Sounds[i].m_Source.loop = false;				
			}   
		}		
	}
	
	public void StopAllSound()
	{
		
		// Type and category are ignored; any entry with a clip and a source is stopped.
		for(int i = 0; i < m_Sounds.Count; i++)
		{		
			if( m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
			{				
				m_Sounds[i].m_Source.Stop();
                m_Sounds[i].m_Source.clip = null;
				m_Sounds[i].m_Source.loop = false;				
			}   
		}
	}
	
	public AudioSource GetAudioSource(SoundType a_Type)
	{
		// Returns the first entry of this type that has a source, or null if none does.
		for(int i = 0; i < m_Sounds.Count; i++)
		{		
			if( m_Sounds[i].m_type == a_Type && m_Sounds[i].m_Source != null)
			{
				return m_Sounds[i].m_Source;	
			}
		}		  
		return null;
	}
	
	private void SetPitch(AudioSource a_AudioSource, float a_Pitch)
	{
		a_AudioSource.pitch = a_Pitch;
	}
	
	public void SetVolume(SoundType a_Type, float a_volume)
	{
		// With sound on, a source for the type must exist because the result is used directly;
		// with sound off, the value goes to the first entry of that type instead.
		if(m_PlaySound)
		{
			GetAudioSource(a_Type).volume = a_volume;
		}
		else
		{
			for(int i = 0; i < m_Sounds.Count; i++)
			{		
				if( m_Sounds[i].m_type == a_Type)
				{
					m_Sounds[i].m_fEarlierVolume = a_volume; 
					break;	
				}
			}
		}
	}
	
	public void FadeOutVolume(SoundType a_Type, float from, float to)
	{
		// Runs only while sound is on, music entries included, and plays the tween on every
		// matching entry, not just the first.
		if(m_PlaySound)
		{
			for(int i = 0; i < m_Sounds.Count; i++)
			{		
				if( m_Sounds[i].m_type == a_Type &&  m_Sounds[i].fadeVolume != null)
				{
					m_Sounds[i].fadeVolume.from  = from;
					m_Sounds[i].fadeVolume.to =to;
					m_Sounds[i].fadeVolume.PlayForward();
				}
			}
		}	
	}
	
	public void ToggleMusic()
	{
		StopBackgroundMusic();
		
		// Off PC builds the count drops to 2 and nothing here raises it again, so only cases 0 and
		// 1 are reached.
		if(!CDebugSettings.Instance.RunningForPCBuild)
		{
			m_noOfMusicTracks = 2;
		}
		
		// Example: off PC, index 1 becomes 2, which wraps to 0 and selects case 0; on PC, index 3
		// becomes 4 and wraps the same way.
		m_SelectedMusicTrack++;
		
		if(m_SelectedMusicTrack >= m_noOfMusicTracks)
		{
			m_SelectedMusicTrack = 0;
		}
		
		switch(m_SelectedMusicTrack)
		{
		case 0:
			m_SelectedBackgroundMusic = SoundType.mus_cytera_pro_cricket_menu;		
			break;		
		case 1:
			m_SelectedBackgroundMusic = SoundType.mus_cytera_pro_cricket_menu_V2;		
			break;		
		case 2:
			m_SelectedBackgroundMusic = SoundType.card_battle_menu_loop_v4;		
			break;
		case 3:
			m_SelectedBackgroundMusic = SoundType.mus_cytera_cricket_card_battle_menu;		
			break;
		}
		
		// Playback still respects the music toggle, but the new choice is saved either way.
		PlayBackgroundMusic();
		PlayerPrefs.SetString("SelectedMusic", m_SelectedBackgroundMusic.ToString());
		PlayerPrefs.SetInt("SelectedMusicIndex", m_SelectedMusicTrack);
	}
}
