/// <summary>
/// Message names, each an index into s_TextData.messages; DeleteProfile alone shows yes.
/// </summary>
public enum TMessageName
{
	NoProfiles,
	ProfilesCount,
	DeleteProfile,
	BadProfile,
	ProfileNotFound,
	LocationComplete
}
