/*
 * Lets the user pick a video upload service for export and toggle a 3D-to-2D checkbox that drives
 * PbExportManager.ExportMode. On the first Loaded event the page keeps only services whose
 * ContentType contains "video" and sorts them by Order. It fills the combo box with their names
 * and preselects the one matching PBEnvironment.ServiceType, or else the first. The chosen
 * ServiceId is written to PbExportManager.SelectedServiceType. InitExportOptionPage resets the
 * checkbox and export mode depending on whether the current project uses a 3D template.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PbCore;
using System.Windows.Interop;
using Qualeno.DataSource.WebData;

namespace Briradex.Export
{
	/// <summary>
	/// WebUploadSettingPage.xaml 的交互逻辑
	/// </summary>
	public partial class WebUploadSettingPage : Page, IExportOptionPage
	{
		/// <summary>
		/// Substring test, so any ContentType containing "video" anywhere qualifies.
		/// </summary>
		private const string VIDEOTYPE = "video";
		
		/// <summary>
		/// Sorts ascending by Order; equal Orders compare as 0, and List.Sort is not stable, so
		/// services with the same Order may come out in any order.
		/// </summary>
		private class ServicesInfoComparer : IComparer<IServicesInfo>
		{
			public int Compare(IServicesInfo sInfo1, IServicesInfo sInfo2)
			{
				if (sInfo1.Order > sInfo2.Order)
				{
					return 1;
				}
				else if (sInfo1.Order < sInfo2.Order)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}

		public WebUploadSettingPage()
		{
			this.InitializeComponent();
			this.cbx3Dto2Dweb.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_UPLD_3D_TO_2D");
		}
		private List<IServicesInfo> m_ServicesList;
		/// <summary>
		/// Loaded can fire again when the page is shown again; this flag keeps the combo box from
		/// being filled a second time with duplicate items.
		/// </summary>
		private bool m_IsFirstLoaded = true;

		#region event handler
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (m_IsFirstLoaded)
			{
				m_IsFirstLoaded = false;
				this.InitComboBoxMembers();
			}
		}

        private void OnConvert3dto2DCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if(((System.Nullable<bool>)cbx3Dto2Dweb.IsChecked).Value)
            {
                PbExportManager.ExportMode = true;
            }
            else
            {
                PbExportManager.ExportMode = false;
            }
        }
         public void CheckBox3DTo2DWaring()
        {
        }
     
		private void InitComboBoxMembers()
		{
			m_ServicesList = new List<IServicesInfo>();
			IList<IServicesInfo> list = PbFacadeManager.CreateHelperFacde().GetAllServiceInfo();
			foreach (IServicesInfo sInfo in list)
			{
				if (sInfo.ContentType.Contains(VIDEOTYPE))
				{
					m_ServicesList.Add(sInfo);
				}
			}

			ServicesInfoComparer comp = new ServicesInfoComparer();
			m_ServicesList.Sort(comp);

			string serviceType = PBEnvironment.ServiceType;
			// Combo box index i matches m_ServicesList[i] because items are added in sorted order;
			// if several services match, the last match stays selected.
			for (int i = 0; i < m_ServicesList.Count; i++)
			{
				cbxServiceList.Items.Add(m_ServicesList[i].Name);
				if (serviceType == m_ServicesList[i].ServiceId)
				{
					cbxServiceList.SelectedIndex = i;
					PbExportManager.SelectedServiceType = m_ServicesList[i].ServiceId;
				}
			}

			// With no match the first service is used; this needs at least one video service,
			// since m_ServicesList[0] throws on an empty list.
			if (-1 == cbxServiceList.SelectedIndex)
			{
				cbxServiceList.SelectedIndex = 0;
				PbExportManager.SelectedServiceType = m_ServicesList[0].ServiceId;
			}

			// For a 3D template the checkbox mirrors the current ExportMode; otherwise ExportMode
			// is forced to true and the checkbox is unchecked and disabled.
			if (PbProjectMgr.IsCurrent3DTemplate)
			{
                this.cbx3Dto2Dweb.IsEnabled = true;
                if (!PbExportManager.ExportMode)
                    this.cbx3Dto2Dweb.IsChecked = false;
                else
                    this.cbx3Dto2Dweb.IsChecked = true;
			}
			else
			{
                PbExportManager.ExportMode = true;
                this.cbx3Dto2Dweb.IsChecked = false;
                this.cbx3Dto2Dweb.IsEnabled = false;
			}
		}

		/// <summary>
		/// Maps the shown name back to a ServiceId, taking the first service with that name; if
		/// none matches, SelectedServiceType keeps its old value.
		/// </summary>
		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			foreach (IServicesInfo sInfo in m_ServicesList)
			{
				if (sInfo.Name == cbxServiceList.SelectedItem.ToString())
				{
					PbExportManager.SelectedServiceType = sInfo.ServiceId;
					break;
				}
			}
		}
		#endregion


		#region IExportOptionPage
		public bool PrepareExport()
		{
			return true;
		}

		/// <summary>
		/// Unlike InitComboBoxMembers, this sets ExportMode to false for 3D templates whatever its
		/// prior value, and always unchecks the box.
		/// </summary>
		public void InitExportOptionPage()
		{
			if (PbProjectMgr.IsCurrent3DTemplate)
			{
				PbExportManager.ExportMode = false;
				this.cbx3Dto2Dweb.IsEnabled = true;
			}
			else
			{
				PbExportManager.ExportMode = true;
				this.cbx3Dto2Dweb.IsEnabled = false;
			}
			this.cbx3Dto2Dweb.IsChecked = false;
		}

		#endregion
	}
}
