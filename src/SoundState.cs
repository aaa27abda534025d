/// <summary>
/// Saved per profile. ON is 0, so a profile with no saved value starts with sound on.
/// </summary>
public enum SoundState {
	ON,
	OFF
}
