using System;
using System.Windows;

using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.TemplateData;

namespace PbCore
{
	/// <summary>
	/// ITemplateCloneable
	/// </summary>
	public interface ITemplateCloneable
	{
		/// <summary>
		/// Uuid
		/// </summary>
		String Uuid
		{
			// Uuid is settable, so a clone can be given its own value. Both Clone overloads return
			// object and need a cast.
			get;
			set;
		}


		/// <summary>
		/// アイテムのクローン(コピー)
		/// </summary>
		/// <returns>クローンのアイテム</returns>
		object Clone();

		/// <summary>
		/// アイテムのクローン(コピー)
		/// </summary>
		/// <returns>クローンのアイテム</returns>
		object Clone(TemplateAdvance template);
	}
}
