using Qualeno.HelperFacade;

namespace PbCore
{
    /// <summary>
    /// One query of the Samurai content analysis about a file: what is asked (type), of which kind of file,
    /// and the XML result the helper service answered.
    /// The XPath of each query comes from the analysis' own configuration, which is not installed here
    /// (SamuraiXPathLoader holds only the thumbnail parameter templates), so the query path stays empty.
    /// </summary>
    public class SamuraiData : SamuraiDataBase
    {
        #region Constructor

        /// <summary>
        /// SamuraiDataFiller builds one directly when a query needs its property path set before it
        /// is added to a list.
        /// </summary>
        public SamuraiData(SamuraiDataType type, Material_type materialType)
            : base(type, materialType)
        {
        }

        #endregion
    }
}
