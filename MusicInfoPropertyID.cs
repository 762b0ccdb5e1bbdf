/// <summary>
/// Property identifiers; CMusicInfo.GetProperty passes them to the native field lookup.
/// </summary>
public enum MusicInfoPropertyID
{
    Property_Artist = 20,
    Property_Title = 21,
    Property_Duration = 27,
    Property_Protected = 29,
};
