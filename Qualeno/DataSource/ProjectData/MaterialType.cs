namespace Qualeno.DataSource.ProjectData
{
    /// <summary>Kind of a material. The callers name the same kinds in several spellings; equal values are one kind.</summary>
    public enum MaterialType : int
    {
        /// <summary>A still picture</summary>
        StillPicture = 0,
        /// <summary>A still picture (same as StillPicture)</summary>
        Still = StillPicture,
        /// <summary>A still picture (same as StillPicture)</summary>
        IMAGE = StillPicture,
        /// <summary>A still picture (same as StillPicture)</summary>
        Picture = StillPicture,
        /// <summary>A movie</summary>
        Animation = 1,
        /// <summary>A movie (same as Animation)</summary>
        Motion = Animation,
        /// <summary>A movie (same as Animation)</summary>
        VIDEO = Animation,
        /// <summary>The thumbnail of a still picture</summary>
        StillPictureThumbnail = 2,
        /// <summary>A still picture taken out of a movie</summary>
        StillPictureExtension = 3,
        /// <summary>A sound file</summary>
        Audio = 4,
        /// <summary>A caption</summary>
        Caption = 5,
        /// <summary>A logo</summary>
        Logo = 6,
    }
}
