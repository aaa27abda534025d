/// <summary>
/// Saved per profile. YES is 0, so a profile with no saved value starts with the tutorial.
/// </summary>
public enum FirstPlay {
	YES,
	NO
}
