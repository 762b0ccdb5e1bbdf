/*
 * Holds one entry of a template list: name, description, template index, stereoscopic setting,
 * movie and picture file paths, a bitmap loaded from the picture when that file exists, and a
 * MediaPlayer of its own. Values are fixed at construction and exposed read-only, and
 * TemplateItemRelease drops the references to the player, image and URIs.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using PbCore;
using PbResource;
using System.Xml.Serialization;

namespace Briradex.QualeNo.Area.TemplateView
{
    /// <summary>
    /// テンプレートリストアイテムセル
    /// </summary>
    public class TemplateListItem
    {
        #region メンバー

        /// <summary>
        /// ピクチャーファイルのコンテンツ
        /// </summary>
        private ImageSource m_TemplateImageSource = null;

        /// <summary>
        /// ピクチャーファイルパス
        /// </summary>
        private Uri m_UriPictureFile = null;

        /// <summary>
        /// ムービーファイルパス
        /// </summary>
        private Uri m_UriMovieFile = null;

        /// <summary>
        /// テンプレート名
        /// </summary>
        private string m_Name = string.Empty;

        /// <summary>
        /// テンプレート説明
        /// </summary>
        private string m_Description = string.Empty;

        /// <summary>
        /// ムービーファイル名
        /// </summary>
        private string m_MovieFile = string.Empty;

        /// <summary>
        /// ピクチャーファイル名
        /// </summary>
        private string m_PictureFile = string.Empty;

        /// <summary>
        /// テンプレート番号
        /// </summary>
        private int m_TemplateIndex = -1;

        /// <summary>
        /// メディアプレーヤー制御
        /// </summary>
        private MediaPlayer m_player = new MediaPlayer();

        /// <summary>
        /// 3Dメディアティペ
        /// </summary>
        private string m_Stereoscopic = string.Empty;
        #endregion
        #region コンストラクタ
        /// <summary>
        /// 構造化方法
        /// </summary>
        /// <param name="Name">テンプレート名/param>
        /// <param name="Description">テンプレート説明</param>
        /// <param name="MovieFile">ムービーファイルパス</param>
        /// <param name="PictureFile">ピクチャーファイルパス</param>
        /// <param name="TemplateIndex">テンプレート番号</param>
        /// <param name="Stereoscopic">３Dメディアティペ</param>
        internal TemplateListItem(
                string name,
                string description,
                string movieFile, 
                string pictureFile,
                int templateIndex,
                string stereoscopic
            )
        {
	        m_Name = name;
	        m_Description = description;
	        m_MovieFile = movieFile;
	        m_PictureFile = pictureFile;
	        m_TemplateIndex = templateIndex;
            // The picture is optional: when the file does not exist, both the picture URI and
            // TemplateImageSource stay null, so image bindings get nothing.
            if (System.IO.File.Exists(pictureFile))
            {
                // A Uri built from a plain file path needs an absolute path; a relative one throws
                // UriFormatException.
                m_UriPictureFile = new Uri(m_PictureFile);
                m_TemplateImageSource = new BitmapImage(m_UriPictureFile);
            }
	        // Unlike the picture, the movie URI is built unconditionally, so movieFile must be a
	        // non-null absolute path or the constructor throws, even if the file does not exist.
	        m_UriMovieFile = new Uri(movieFile);
            m_Stereoscopic = stereoscopic;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// テンプレート名
        /// </summary>
        public string TemplateName
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary>
        /// テンプレート説明
        /// </summary>
        public string TemplateDescription
        {
            get
            {
                return m_Description;
            }
        }

        /// <summary>
        /// ムービーファイルパス
        /// </summary>
        public string MovieFile
        {
            get
            {
                return m_MovieFile;
            }
        }

        /// <summary>
        /// ピクチャーファイルパス
        /// </summary>
        public string PictureFile
        {
            get
            {
                return m_PictureFile;
            }
        }

        /// <summary>
        /// テンプレート番号
        /// </summary>
        public int TemplateIndex
        {
            get
            {
                return m_TemplateIndex;
            }
        }

        /// <summary>
        /// メディアプレーヤー
        /// </summary>
        public MediaPlayer TemplatePlayer
        {
            get
            {
                // Created with the item but not opened here. It becomes null after
                // TemplateItemRelease.
                return m_player;
            }
        }

        /// <summary>
        /// ピクチャーファイルのコンテンツ
        /// </summary>
        /// <returns>ピクチャーファイルのコンテンツを返す</returns>
        public ImageSource TemplateImageSource
        {
            get
            {
                return m_TemplateImageSource;
            }
        }
        /// <summary>
        /// ムービーファイルパス
        /// </summary>
        public Uri UriMovieFile
        {
            get
            {
                return m_UriMovieFile;
            }
        }

        /// <summary>
        /// 3Dメディアティペ
        /// </summary>
        public string Stereoscopic
        {
            get
            {
                return m_Stereoscopic;
            }
        }
        #endregion

        /// <summary>
        /// リソースを解放する方法。
        /// </summary>
        public void TemplateItemRelease()
        {
            // Only clears references: afterwards the image, player and movie URI getters return
            // null, while the name, description, paths and index stay readable.
            m_UriPictureFile = null;
            m_player = null;
            m_TemplateImageSource = null;
            m_UriMovieFile = null;
        }
    }
}
