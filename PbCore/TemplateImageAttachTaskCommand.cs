/*
 * Loads thumbnail pictures for a range of templates on a background task and reports each one
 * through TaskWorking, leaving it to the handler to store the picture. Run walks the range and
 * stops early when CheckContinue returns false. It skips splittors and templates that already have
 * a picture, and raises the event with the decoded picture or with null. Pictures are decoded 160
 * pixels wide and frozen, so they can be handed to another thread.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PbCore
{
    /// <summary>
    /// Reads the pictures of the template list's templates in the background (all, or count of them from
    /// startIndex), one TaskWorking (TemplateAttachImageTaskEventArgs) per template
    /// </summary>
    public class TemplateImageAttachTaskCommand : TaskCommandBase
    {
        #region Constants

        /// <summary>
        /// Width the pictures are decoded to
        /// </summary>
        private const int PICTURE_WIDTH = 160;

        #endregion

        #region Fields

        private TemplateAdvanceCollection m_Collection;
        private int m_StartIndex;
        private int m_Count;

        #endregion

        #region Constructor

        /// <summary>
        /// Covers the whole collection, with its Count taken when the command is built.
        /// </summary>
        public TemplateImageAttachTaskCommand(TemplateAdvanceCollection collection)
            : this(collection, 0, collection.Count)
        {
        }

        public TemplateImageAttachTaskCommand(TemplateAdvanceCollection collection, int startIndex, int count)
            : base()
        {
            m_Collection = collection;
            m_StartIndex = startIndex;
            m_Count = count;
        }

        #endregion

        #region TaskCommandBase Members

        public override event TaskWorkingEventHandler TaskWorking;

        protected override void Run()
        {
            // Clamps the range to the collection. For example, start 10 and count 20 on a 25-item
            // collection give end 25, so indexes 10 to 24 are read; a start past the end gives no
            // work.
            int end = Math.Min(m_StartIndex + m_Count, m_Collection.Count);
            for (int index = m_StartIndex; index < end; index++)
            {
                // Checked before each template, so a stop takes effect between pictures.
                if (!CheckContinue())
                {
                    return;
                }
                TemplateAdvance template = m_Collection[index];
                // A picture is read again only if the handler left ImageSource null, since a set
                // picture is skipped on a later run.
                if (template.IsSplittor || null != template.ImageSource)
                {
                    continue;
                }
                TaskWorkingEventHandler handler = TaskWorking;
                if (handler != null)
                {
                    // The event is raised even when the picture is null, so the handler also
                    // learns of unreadable files.
                    handler(this, new TemplateAttachImageTaskEventArgs(template, ReadPicture(template.PictureFile)));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The picture file, or null when it cannot be read
        /// </summary>
        private static ImageSource ReadPicture(string file)
        {
            if (!File.Exists(file))
            {
                return null;
            }
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                // Setting only the width keeps the picture's aspect ratio.
                image.DecodePixelWidth = PICTURE_WIDTH;
                // GetFullPath is used because constructing a Uri from a relative path throws.
                image.UriSource = new Uri(Path.GetFullPath(file));
                image.EndInit();
                // Freezing makes the image usable from a thread other than the worker that built
                // it.
                image.Freeze();
                return image;
            }
            catch (NotSupportedException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        #endregion
    }
}
