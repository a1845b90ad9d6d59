/// <summary>A sound CSSoundManager keeps by name and controls without knowing how it plays.</summary>
public interface ISound
{
    void Play();
    void Pause();
    void Resume();
    void Stop();
    void Mute(bool isMute);
    void Volume(float volume);
}
