using System;


using Qualeno.HelperFacade;


namespace PbCore
{
	/// <summary>
	/// ISamuraiData
	/// </summary>
	public interface ISamuraiData
	{
		/// <summary>
		/// XPath
		/// </summary>
		String XPath
		{
			// XPath is read-only while XmlResualt has a setter, so the result string can be filled
			// in after the item exists.
			get;
		}

		/// <summary>
		/// Formater
		/// </summary>
		IXPathParamFormater Formater
		{
			get;
		}

		/// <summary>
		/// ノードの情報を修正する
		/// </summary>
		FLAG_PROPERTY_PATH LPropertyPath
		{
			get;
			set;
		}

		/// <summary>
		/// XmlResualt
		/// </summary>
		String XmlResualt
		{
			get;
			set;
		}

		/// <summary>
		/// Type
		/// </summary>
		SamuraiDataType Type
		{
			get;
		}

		/// <summary>
		/// MaterialType
		/// </summary>
		Qualeno.HelperFacade.Material_type MaterialType
		{
			get;
		}
	}
}
