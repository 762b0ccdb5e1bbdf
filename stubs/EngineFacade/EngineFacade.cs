// Stands in for the native video engine (Qualeno.EngineFacade), reached through PbCore.PbManagerBase.Instance.EngineFacade.
// It is not the engine: it creates the data model's own classes and does what .NET can do without decoding media.
// Projects are saved and loaded for real (ProjectFile: XML, a <drp_edit> element once a timeline is made);
// materials are read from their files (MaterialReader); a timeline has one clip per material; the templates are
// read from category files (TemplateListReader, the shipped Templates folder by default); previews are clocks
// with black windows (PreviewOperator); renders report progress and leave an MP4 telling the timeline's length
// and nothing more (RenderOperator).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.RenderData;
using Qualeno.DataSource.TemplateData;

namespace Qualeno.EngineFacade
{
    public class EngineFacade : IDisposable
    {
        #region Constants
        /// <summary>Length of a still picture's clip, in milliseconds</summary>
        public const ulong STILL_LENGTH = 5000;
        /// <summary>Length of a template title on the timeline, in milliseconds</summary>
        public const ulong TITLE_LENGTH = 3000;
        #endregion

        #region Fields
        private CategoryCollection m_Categories = null;
        private readonly Dictionary<string, IDisposable> m_Previews = new Dictionary<string, IDisposable>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<IMaterial>> m_IexploreMaterials = new Dictionary<string, List<IMaterial>>();
        #endregion

        #region Engine
        /// <summary>Adds the folder of the engine's native libraries to the search path; the stand-in has none</summary>
        public static void AddLibPathStatic()
        {
        }

        /// <summary>Whether the comments of the Sony PMB database have been read; there is none to read</summary>
        public bool IsGetCommentsFinished()
        {
            return true;
        }

        /// <summary>Stops every preview</summary>
        public void Dispose()
        {
            lock (m_Previews)
            {
                foreach (IDisposable preview in m_Previews.Values)
                {
                    preview.Dispose();
                }
                m_Previews.Clear();
            }
        }
        #endregion

        #region Project
        public IProject CreateProject(string path, IProjectTrack track)
        {
            Project project = new Project();
            project.Filename = path ?? string.Empty;
            return project;
        }

        /// <summary>Reads a project file; errors that do not stop the load go to the track</summary>
        public IProject LoadProject(string file, string option, string tempPath, IProjectTrack track)
        {
            return ProjectFile.Load(file, m_Categories, track);
        }

        /// <summary>Writes the project to the file, which becomes the project's file</summary>
        public void SaveProject(string file, IProject project)
        {
            ProjectFile.Save(file, (Project)project);
            ((Project)project).Filename = Path.GetFullPath(file);
        }

        /// <summary>Writes the project to a file for another program, leaving the project's file as it is</summary>
        public void SaveTempProject(string file, IProject project)
        {
            ProjectFile.Save(file, (Project)project);
        }

        /// <summary>Writes the timeline alone (a drp_edit element) for the exporter program; false when the file cannot be written</summary>
        public bool TimelineExportToFile(string file, ITimeline timeline)
        {
            try
            {
                ProjectFile.WriteTimeline(timeline, new List<IMaterial>()).Save(file);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Materials
        public IMaterial AddMaterial(IProject project, string file)
        {
            Material material = ReadVisual(file);
            ((Project)project).Materials.Add(material);
            return material;
        }

        public void RemoveMaterial(IProject project, IMaterial material)
        {
            ((Project)project).Materials.Remove(material);
        }

        /// <summary>A material of the browsing pool: read like the others, but not part of the project's materials</summary>
        public IMaterial AddIexploreMaterial(IProject project, string file)
        {
            Material material = ReadVisual(file);
            IexploreMaterials(project).Add(material);
            return material;
        }

        public void RemoveIexploreMaterial(IProject project, IMaterial material)
        {
            IexploreMaterials(project).Remove(material);
        }

        /// <summary>Sets the background music (an empty name takes it away); throws Music_CanNot_Read for a missing or non-sound file</summary>
        public IMaterial AddAudio(IProject project, string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                ((Project)project).AudioFile = string.Empty;
                return null;
            }
            if (!IsAudioFile(project, file) || !File.Exists(file))
            {
                throw new FacadeException { ErrorID = ErrorId.Music_CanNot_Read };
            }
            Material audio = MaterialReader.Read(file);
            ((Project)project).AudioFile = audio.Filename;
            return audio;
        }

        public void RemoveAudio(IProject project, IMaterial material)
        {
            if (string.Equals(project.AudioFile, material.Filename, StringComparison.OrdinalIgnoreCase))
            {
                ((Project)project).AudioFile = string.Empty;
            }
        }

        public bool IsAudioFile(IProject project, string file)
        {
            return MaterialType.Audio == MaterialReader.KindOf(file);
        }

        /// <summary>Clears the MVC (3D movie) flag of the material reader; the stand-in reads no MVC</summary>
        public void ResetIsMVC()
        {
        }

        private static Material ReadVisual(string file)
        {
            Material material = MaterialReader.Read(file);
            if (MaterialType.Audio == material.Type)
            {
                throw new FacadeException { ErrorID = ErrorId.Add_Material_Error };
            }
            return material;
        }

        private List<IMaterial> IexploreMaterials(IProject project)
        {
            List<IMaterial> materials;
            if (!m_IexploreMaterials.TryGetValue(project.Uuid, out materials))
            {
                materials = new List<IMaterial>();
                m_IexploreMaterials[project.Uuid] = materials;
            }
            return materials;
        }
        #endregion

        #region Pictures
        public IThumbnailImage ObtainImage(IMaterial material, ulong frame)
        {
            return ObtainImage(material, frame, 0, 0);
        }

        /// <summary>A still picture read from its file, turned as its orientation says; a movie frame is black</summary>
        public IThumbnailImage ObtainImage(IMaterial material, ulong frame, uint width, uint height, params object[] args)
        {
            BitmapSource image = null;
            if (MaterialType.StillPicture == material.Type)
            {
                image = EngineImages.ReadPicture(material.Filename, width, material.Orientation);
            }
            return new ThumbnailImage(image ?? EngineImages.Blank(width, height), false);
        }

        public BitmapSource ObtainTimelineImage(ITimeline timeline, ulong time, uint width, uint height)
        {
            return EngineImages.Blank(width, height);
        }
        #endregion

        #region Timeline
        /// <summary>
        /// Makes the timeline: one clip per material in the project's order, a still picture STILL_LENGTH long, a
        /// movie as long as it is; with a wanted movie length, that length shared out (a movie no longer than itself).
        /// Each clip gets an empty comment title; the first template title stands at the start, the others at the end.
        /// </summary>
        public void BuildTimeline(IProject project)
        {
            Project own = (Project)project;
            Timeline timeline = new Timeline();
            ulong share = 0 < own.MovieLength && 0 < own.Materials.Count ? (ulong)own.MovieLength / (ulong)own.Materials.Count : 0;
            foreach (IMaterial material in own.Materials)
            {
                ulong length = MaterialType.StillPicture == material.Type ? STILL_LENGTH : material.Timelength;
                if (0 < share)
                {
                    length = MaterialType.StillPicture == material.Type ? share : Math.Min(share, material.Timelength);
                }
                Source source = timeline.Add(material, new Range(0, Frames(length), 0, length));
                Title comment = new Title();
                comment.Id = timeline.Count.ToString();
                SetPoints(comment, source.TimelineRange.TimeBegin, length);
                source.Title = comment;
            }

            ITemplate template = own.TemplateObject;
            for (int i = 0; null != template && i < template.Count; i++)
            {
                ulong length = Math.Min(TITLE_LENGTH, timeline.TimeLength);
                SetPoints(template[i], 0 == i ? 0 : timeline.TimeLength - length, length);
            }
            own.TimelineObject = timeline;
        }

        public void DestroyTimeline(IProject project)
        {
            ((Project)project).TimelineObject = null;
        }

        /// <summary>A copy of the title, standing where the other title stands</summary>
        public ITitle CloneTitle(ITitle title, ITitle place)
        {
            if (null == title)
            {
                return null;
            }
            Title clone = TitleXml.Read(TitleXml.Write("title", title));
            if (null != place)
            {
                SetPoints(clone, place.TitleEx.InOutSec.InPoint, place.TitleEx.InOutSec.OutPoint - place.TitleEx.InOutSec.InPoint + 1);
            }
            return clone;
        }

        /// <summary>Gives the clip the title's text and look, keeping where the clip's title stands</summary>
        public void UpdateTitle(ISource source, ITitle title)
        {
            Source own = (Source)source;
            if (null == title)
            {
                own.Title = null;
                return;
            }
            ITitle place = own.Title;
            own.Title = CloneTitle(title, place);
        }

        private static ulong Frames(ulong milliseconds)
        {
            return milliseconds * Material.FRAMERATE / (Material.FRAMERATE_BASE * 1000);
        }

        private static void SetPoints(ITitle title, ulong begin, ulong length)
        {
            title.TitleEx.InOutSec.InPoint = begin;
            title.TitleEx.InOutSec.OutPoint = begin + length - 1;
            title.TitleEx.InOut.InPoint = Frames(begin);
            title.TitleEx.InOut.OutPoint = Frames(begin) + Frames(length) - 1;
        }
        #endregion

        #region Templates
        /// <summary>Reads the template categories from the given category files or folders, or from the shipped ones</summary>
        public CategoryCollection LoadTemplatelist(IList paths)
        {
            m_Categories = TemplateListReader.Read(paths);
            return m_Categories;
        }
        #endregion

        #region Preview and render
        /// <summary>A preview of a file (its name may end in "@" and the 3D structure)</summary>
        public IPreviewOperator CreatePreview(string file, PreviewLevel level)
        {
            string path = file;
            int at = file.LastIndexOf('@');
            if (0 < at && !File.Exists(file))
            {
                path = file.Substring(0, at);
            }
            ulong length = MaterialType.StillPicture == MaterialReader.KindOf(path) ? STILL_LENGTH : MaterialReader.ReadLength(path);
            return AddPreview(path, new PreviewOperator(length));
        }

        public IPreviewOperator CreatePreview(ITimeline timeline, PreviewLevel level)
        {
            Timeline own = timeline as Timeline;
            return AddPreview(string.Empty, new PreviewOperator(null == own ? 0 : own.TimeLength));
        }

        /// <summary>Stops the preview of the file</summary>
        public bool DestroyPreview(string file)
        {
            lock (m_Previews)
            {
                IDisposable preview;
                if (!m_Previews.TryGetValue(file ?? string.Empty, out preview))
                {
                    return false;
                }
                preview.Dispose();
                m_Previews.Remove(file);
                return true;
            }
        }

        /// <summary>Told before the timeline of a playing preview changes; a clock needs nothing</summary>
        public void BeforeExTimelineChange()
        {
        }

        /// <summary>Told after the timeline of a playing preview changed; a clock needs nothing</summary>
        public void ExTimelineChanged()
        {
        }

        /// <summary>The preview decode size the computer can take</summary>
        public void GetRecomendDecodeVideoSize(IProject project, ref uint width, ref uint height)
        {
            width = 1280;
            height = 720;
        }

        public IRenderOperator CreateRender(ITimeline timeline)
        {
            return new RenderOperator(null == timeline ? 0 : timeline.TimeLength);
        }

        private IPreviewOperator AddPreview(string key, PreviewOperator preview)
        {
            lock (m_Previews)
            {
                IDisposable old;
                if (m_Previews.TryGetValue(key, out old))
                {
                    old.Dispose();
                }
                m_Previews[key] = preview;
            }
            return preview;
        }
        #endregion
    }
}
