/*
 * Builds an IIntroductionData from local-machine registry values under a Description key numbered
 * by iIndex. It reads the video path, an optional loop flag and, for index 1 only, a template
 * DescriptionID. It then reads subtitle items from numbered subkeys 0, 1, 2, and so on until the
 * identifying value comes back empty. Each call reads the registry afresh; nothing is cached.
 */
using System;
using System.Collections.ObjectModel;

namespace PbCore
{
    public class IntroductionDataFactory
    {
       
        public static IIntroductionData GetData(int iIndex)
        {
            IIntroductionData data = new IntroductionDataInternal();

            // Base key for this index; each subtitle item lives in a numbered subkey under it.
            string keyPath = "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Description\\" + iIndex.ToString();
            //获取影片
            data.AnimationFile = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "VideoPath");

            //是否引导动画
            string strLoop = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "Loop");
            if (!string.IsNullOrEmpty(strLoop))
            {
                // Left at its default when the value is null or empty; non-numeric text makes
                // int.Parse throw.
                data.IsLoop = int.Parse(strLoop);
            }

            //DescriptionID 仅提供模板使用
            if (1 == iIndex)
            {
                data.DescriptionIDForTemplate = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "DescriptionID"); 
            }
            
            //获取介绍语
            int i = 0;
            data.Subtitle = new Collection<SubtitleItem>();
            // Index 0 ends the list on an empty DescriptionID, other indices on an empty
            // SampleNameID. Example: subkeys 0 and 1 filled and 2 empty give two items.
            while (true)
            {
                keyPath = "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Description\\" + iIndex.ToString() + "\\" + i.ToString();
                SubtitleItem item = new SubtitleItem();
                item.DescriptionID = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "DescriptionID");

                if (0 == iIndex)
                {
                    if (item.DescriptionID.Equals(string.Empty))
                    {
                        break;
                    }
                }
                else
                {
                    item.SampleNameID = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "SampleNameID");
                    
                    
                    if (item.SampleNameID.Equals(string.Empty))
                    {
                        break;
                    }
                }

                // All four fade times must be present integers; int.Parse throws on empty or
                // non-numeric text, which aborts the whole GetData call.
                item.FadeInStartTime = int.Parse(RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "FadeInStart"));
                item.FadeInEndTime = int.Parse(RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "FadeInEnd"));
                item.FadeOutStartTime = int.Parse(RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "FadeOutStart"));
                item.FadeOutEndTime = int.Parse(RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, keyPath, "FadeOutEnd"));

                data.Subtitle.Add(item);
                ++i;
            }

            return data;
        }

        public IntroductionDataFactory()
        {
        }
    }
}
