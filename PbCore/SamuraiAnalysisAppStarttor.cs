/*
 * Launches two external analysis programs whose paths come from PBEnvironment settings. Each
 * launcher does nothing when its path setting is null or empty. The manager program is started
 * with a fixed argument string, and the folder program without arguments.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Diagnostics;

using PBSettings = PbCore.PBEnvironment;

namespace PbCore
{
    /// <summary>
    /// サムライ解析アプリケーション起動
    /// </summary>
    public class SamuraiAnalysisAppStarttor
    {
        private const string ORDER_SPLITTOR = @" ";

        private const string SAMURAIANALYSIS_ORDER = @"/page";
        
        private const string CONTENTANALYSISMANAGER_ORDER_ARGUMENT = @"analyze_personalvideo";

        /// <summary>
        /// サムライ素材ファイル解析アプリケーションを、起動する
        /// </summary>
        public static void StartFoldersAnalysisApp()
        {
            var process = new Process();

            // The Process object is created first but started only when a path is set. If
            // Process.Start cannot launch the path it throws, and the exception reaches the
            // caller.
            if ( !string.IsNullOrEmpty ( PBSettings.SamuraiAnalysisFolderPath ) )
            {
                var startInfo = new ProcessStartInfo( PBSettings.SamuraiAnalysisFolderPath );

                process.StartInfo = startInfo;
                process.Start();                
            }
        }

        /// <summary>
        /// サムライ解析マネージャアプリケーションを、起動する
        /// </summary>
        public static void StartContentAnalysisManagerApp()
        {
            var process = new Process();

            if ( !string.IsNullOrEmpty ( PBSettings.SamuraiAnalysisManagerPath ) )
            {
                var startInfo = new ProcessStartInfo( PBSettings.SamuraiAnalysisManagerPath );

                // Builds the arguments "/page analyze_personalvideo": the page switch, one space,
                // then the page name.
                var orderBuilder = new StringBuilder( SAMURAIANALYSIS_ORDER );
                orderBuilder.Append( ORDER_SPLITTOR );
                orderBuilder.Append( CONTENTANALYSISMANAGER_ORDER_ARGUMENT );

                startInfo.Arguments = orderBuilder.ToString();

                process.StartInfo = startInfo;
                process.Start();                
            }
        }
    }
}
