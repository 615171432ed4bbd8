/// <summary>
/// Holds a mute flag and BGM, voice and SE volumes; Init restores every volume to 1 and unmutes.
/// </summary>
public class SoundVolume
{
	public bool Mute;
	public float BGM = 1;
	public float Voice = 1;
	public float SE = 1;

	public void Init()
	{
		BGM = 1;
		Voice = 1;
		SE = 1;
		Mute = false;
	}
}
