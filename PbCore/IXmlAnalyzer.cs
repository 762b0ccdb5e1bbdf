/*
 * Internal contract: Analyze does the work and AnalyzeNode exposes an XmlNode.
 */
using System.Xml;


namespace PbCore
{
	interface IXmlAnalyzer
	{
		XmlNode AnalyzeNode
		{
			get;
		}

		void Analyze();
	}
}
