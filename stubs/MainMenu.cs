// A stand-in for the game's main-menu scene parts (7 Days to Die), written for this mod; not the game's code.
// Nothing is drawn or played: the label texts and music tracks are held as data.
using System.Collections.Generic;
using UnityEngine;

public enum EnumNGUIWindow { MainMenu }

public class NGUIWindowManager
{
    public readonly Dictionary<EnumNGUIWindow, string> labels = new Dictionary<EnumNGUIWindow, string>();

    public void SetLabelText(EnumNGUIWindow _window, string _text) => labels[_window] = _text;
}

public class MainMenuMono
{
    public NGUIWindowManager nguiWindowManager = new NGUIWindowManager();

    public void Start()
    {
        nguiWindowManager.SetLabelText(EnumNGUIWindow.MainMenu, Constants.cVersionInformation.LongString);
    }
}

public class BackgroundMusicMono
{
    public enum MusicTrack { BackgroundMusic }

    // The game's own main-menu track; its audio is not part of the stand-in.
    public AudioClip backgroundMusic = new AudioClip { name = "7DaysToDie_MainMenu" };

    public readonly Dictionary<MusicTrack, AudioClip> musicTrackStates = new Dictionary<MusicTrack, AudioClip>();

    public void Start()
    {
        AddMusicTrack(MusicTrack.BackgroundMusic, backgroundMusic);
    }

    public void AddMusicTrack(MusicTrack _track, AudioClip _clip) => musicTrackStates.Add(_track, _clip);
}
