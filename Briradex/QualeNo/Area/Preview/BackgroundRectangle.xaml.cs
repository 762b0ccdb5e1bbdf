/*
 * Defines a user control with three image slots (left edge, centre and right edge) as dependency
 * properties that default to null, so the control's XAML can bind to them and callers can set them
 * through the CLR wrappers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Briradex.QualeNo.Area.Preview
{
	/// <summary>
	/// BackgroundRectangle.xaml の相互作用ロジック
	/// </summary>
	public partial class BackgroundRectangle : UserControl
	{
		#region メンバー
		/// <summary>
		/// 左外枠の依存プロパティーの定義
		/// </summary>
		private static DependencyProperty LeftImageProperty = DependencyProperty.Register("LeftImage", typeof(ImageSource), typeof(BackgroundRectangle), new PropertyMetadata(null));

		/// <summary>
		/// 中央域の依存プロパティーの定義
		/// </summary>
		private static DependencyProperty CenterImageProperty = DependencyProperty.Register("CenterImage", typeof(ImageSource), typeof(BackgroundRectangle), new PropertyMetadata(null));

		/// <summary>
		/// 右外枠の依存プロパティーの定義
		/// </summary>
		private static DependencyProperty RightImageProperty = DependencyProperty.Register("RightImage", typeof(ImageSource), typeof(BackgroundRectangle), new PropertyMetadata(null));

		#endregion

		#region public メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BackgroundRectangle()
		{
			this.InitializeComponent();
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 左外枠の外部インターフェースへのプロパティー
		/// </summary>
		public ImageSource LeftImage
		{
			get
			{
				return (ImageSource)GetValue(LeftImageProperty);
			}
			set
			{
				// Skips SetValue when the new image equals the current one. Bindings and styles
				// write through the property system directly and do not pass through this wrapper.
				ImageSource imageValue = (ImageSource)GetValue(LeftImageProperty);

				if (imageValue != value)
				{
					SetValue(LeftImageProperty, value);
				}
			}
		}

		/// <summary>
		/// 中央域の外部インターフェースへのプロパティー
		/// </summary>
		public ImageSource CenterImage
		{
			get
			{
				return (ImageSource)GetValue(CenterImageProperty);
			}
			set
			{
				// Same equality guard as LeftImage.
				ImageSource imageValue = (ImageSource)GetValue(CenterImageProperty);

				if (imageValue != value)
				{
					SetValue(CenterImageProperty, value);
				}
			}
		}

		/// <summary>
		/// 右外枠の外部インターフェースへのプロパティー
		/// </summary>
		public ImageSource RightImage
		{
			get
			{
				return (ImageSource)GetValue(RightImageProperty);
			}
			set
			{
				// Same equality guard as LeftImage.
				ImageSource imageValue = (ImageSource)GetValue(RightImageProperty);

				if (imageValue != value)
				{
					SetValue(RightImageProperty, value);
				}
			}
		}

		#endregion
	}
}
