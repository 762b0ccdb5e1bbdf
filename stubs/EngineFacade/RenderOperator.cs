// Stands in for the renderer of the native video engine (Qualeno.EngineFacade): on Start it creates the output
// file (an MP4 of no pictures whose movie header tells the timeline's length: nothing is encoded) and reports
// progress to 100 percent on its own thread, then the end; Cancel stops it, deletes the file and reports an error.
// The settings (kind, qualities, standard, enhancement, out point) are kept and change nothing.
using System;
using System.IO;
using System.Text;
using System.Threading;
using Qualeno.DataSource.RenderData;
using Qualeno.DataSource.TemplateData;

namespace Qualeno.EngineFacade
{
    internal class RenderOperator : IRenderOperator
    {
        #region Constants
        private const int STEP_PERCENT = 5;
        private const int STEP_MILLISECONDS = 100;
        /// <summary>Size of a version 0 movie header box (mvhd)</summary>
        private const uint MVHD_SIZE = 108;
        #endregion

        #region Fields
        private readonly RenderCommand m_Operate = new RenderCommand();
        private readonly RenderHandler m_EventHandler = new RenderHandler();
        private readonly ulong m_Length;
        private string m_ExportFilename = string.Empty;
        private ExportMediaType m_ExportType = ExportMediaType.EotMp4;
        private AspectType m_AspectType = AspectType.AspectHD;
        private RenderMP4AVCQuality m_Mp4AvcQuality = RenderMP4AVCQuality.HighProfile;
        private RenderAVCHDQuality m_AvchdQuality = RenderAVCHDQuality.BQ_HIGH;
        private RenderMPEG2Quality m_Mpeg2Quality = RenderMPEG2Quality.MQ_NINEMBPS;
        private ExportStandar m_Standard = ExportStandar.EsNTSC;
        private RenderEnhanceVideo m_EnhanceVideo = RenderEnhanceVideo.EV_DISABLED;
        private int m_OutPoint = -1;
        private ExportPriority m_Priority = ExportPriority.Normal;
        private uint m_AduioChannel = 2;
        private uint m_Rendermode = 1;
        private volatile bool m_IsCancelled = false;
        #endregion

        #region Constructor
        /// <summary>A render of a timeline of the length in milliseconds</summary>
        internal RenderOperator(ulong length)
        {
            m_Length = length;
            m_Operate.OnCommandChange += new RenderCommandHandler(OnCommandChange);
        }
        #endregion

        #region IRenderOperator Members
        public string ExportFilename
        {
            get { return m_ExportFilename; }
            set { m_ExportFilename = value; }
        }

        public ExportMediaType ExportType
        {
            get { return m_ExportType; }
            set { m_ExportType = value; }
        }

        public AspectType AspectType
        {
            get { return m_AspectType; }
            set { m_AspectType = value; }
        }

        public RenderMP4AVCQuality Mp4AvcQuality
        {
            get { return m_Mp4AvcQuality; }
            set { m_Mp4AvcQuality = value; }
        }

        public RenderAVCHDQuality AvchdQuality
        {
            get { return m_AvchdQuality; }
            set { m_AvchdQuality = value; }
        }

        public RenderMPEG2Quality Mpeg2Quality
        {
            get { return m_Mpeg2Quality; }
            set { m_Mpeg2Quality = value; }
        }

        public ExportStandar Standard
        {
            get { return m_Standard; }
            set { m_Standard = value; }
        }

        public RenderEnhanceVideo EnhanceVideo
        {
            get { return m_EnhanceVideo; }
            set { m_EnhanceVideo = value; }
        }

        public int OutPoint
        {
            get { return m_OutPoint; }
            set { m_OutPoint = value; }
        }

        public ExportPriority Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        public uint AduioChannel
        {
            get { return m_AduioChannel; }
            set { m_AduioChannel = value; }
        }

        public uint Rendermode
        {
            get { return m_Rendermode; }
            set { m_Rendermode = value; }
        }

        public RenderCommand Operate
        {
            get { return m_Operate; }
        }

        public RenderHandler EventHandler
        {
            get { return m_EventHandler; }
        }
        #endregion

        #region Methods
        private void OnCommandChange(RenderCommand command, object param)
        {
            if (RenderCommandID.Start == command.Id)
            {
                m_IsCancelled = false;
                Thread thread = new Thread(Run);
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                m_IsCancelled = true;
            }
        }

        private void Run()
        {
            try
            {
                WriteMp4(m_ExportFilename, m_Length);
            }
            catch (Exception)
            {
                m_EventHandler.raise_OnRenderError(this, new RenderEventArgs(0));
                return;
            }
            for (int percent = 0; percent <= 100; percent += STEP_PERCENT)
            {
                if (m_IsCancelled)
                {
                    File.Delete(m_ExportFilename);
                    m_EventHandler.raise_OnRenderError(this, new RenderEventArgs(percent));
                    return;
                }
                m_EventHandler.raise_OnRenderProgress(this, new RenderEventArgs(percent));
                Thread.Sleep(STEP_MILLISECONDS);
            }
            m_EventHandler.raise_OnRenderEnd(this, new RenderEventArgs(100));
        }

        /// <summary>An MP4 of no track whose movie header (moov/mvhd, time scale 1000) has the length as its duration</summary>
        private static void WriteMp4(string file, ulong length)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(file), Encoding.ASCII))
            {
                WriteBigEndian(writer, 16);
                writer.Write("ftypisom".ToCharArray());
                WriteBigEndian(writer, 0);
                WriteBigEndian(writer, 8 + MVHD_SIZE);
                writer.Write("moov".ToCharArray());
                WriteBigEndian(writer, MVHD_SIZE);
                writer.Write("mvhd".ToCharArray());
                // version and flags, creation time, modification time, time scale, duration; the rest left 0
                foreach (uint value in new uint[] { 0, 0, 0, 1000, (uint)length })
                {
                    WriteBigEndian(writer, value);
                }
                writer.Write(new byte[MVHD_SIZE - 28]);
            }
        }

        private static void WriteBigEndian(BinaryWriter writer, uint value)
        {
            writer.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }
        #endregion
    }
}
