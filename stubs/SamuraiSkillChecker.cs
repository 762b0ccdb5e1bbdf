// Stands in for the skill check of the Samurai content analysis (the native helper service):
// that analysis is not installed here, so no element has its skill.
namespace PbControls
{
    /// <summary>
    /// Checks whether the Samurai content analysis can do an element.
    /// </summary>
    public class SamuraiSkillChecker
    {
        /// <summary>
        /// Whether the analysis has the skill of the element (never: the analysis is not installed).
        /// </summary>
        public static bool CheckSkill(SamuraiElementEnum element)
        {
            return false;
        }
    }
}
