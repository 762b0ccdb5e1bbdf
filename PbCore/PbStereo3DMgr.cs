/*
 * Static helpers that query and switch stereoscopic 3D display devices through the helper facade
 * from PbFacadeManager. GetAvailableStereo3DDevice decodes the facade's device bitmask into enum
 * values, with the low bits naming local devices and the upper 16 bits naming HDMI outputs. The
 * other public methods pass a device, cast to its uint value, straight to the facade. A new helper
 * facade is requested on every call, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// 立体視デバイス管理
    /// </summary>
    public class PbStereo3DMgr : PbManagerBase
    {

        /// <summary>
        /// 立体視デバイスリスト取得
        /// </summary>
        public static List<EnumStereo3DDevice> GetAvailableStereo3DDevice()
        {
            List<EnumStereo3DDevice> deivceList = new List<EnumStereo3DDevice>();

            // A mask of zero skips both decoders, and the list comes back empty rather than null.
            uint deviceBits = PbFacadeManager.CreateHelperFacde().GetAvailableStereo3DDevices();

            if (deviceBits != 0)
            {
                // Local devices are added before HDMI ones, so the list order follows these two
                // calls and then the bit order within each group.
                CheckLocalDevices(deviceBits, deivceList);
                CheckHDMIDevices(deviceBits, deivceList);
            }
            return deivceList;
        }

        /// <summary>
        /// 立体視デバイスが初期化できているか
        /// </summary>
        /// <param name="device"> 立体視デバイス</param>
        /// <returns> True :使用可能</returns>
        public static bool IsDeviceInit(EnumStereo3DDevice device)
        {
            return PbFacadeManager.CreateHelperFacde().IsDeviceInitialized((uint)device);
        }

        /// <summary>
        /// 立体視デバイスの表示状態がNormalになっているか
        /// </summary>
        /// <returns> True :使用可能</returns>
        public static bool IsDeviceDisplayStateNormal(EnumStereo3DDevice device)
        {
            return PbFacadeManager.CreateHelperFacde().IsDeviceDisplayStateNormal((uint)device);
        }

        /// <summary>
        /// 立体視デバイスの接続状態を判断
        /// </summary>
        /// <param name="device">判断したい立体視デバイス</param>
        public static bool IsDeviceConnected(EnumStereo3DDevice device)
        {
            // The initialization check comes first, so an uninitialized device reports false
            // without the facade being asked about its connection.
            if (IsDeviceInit(device) == false)
            {
                return false;
            }
            return PbFacadeManager.CreateHelperFacde().IsDeviceConnected((uint)device);
        }

        /// <summary>
        /// 立体視を再生するためのディスプレイ設定
        /// </summary>
        /// <param name="device">立体視デバイス</param>
        /// <returns>OK:true NG:false</returns>
        public static bool ChangeDisplaySettingFor3D(EnumStereo3DDevice device)
        {
            bool result = false;
            result = PbFacadeManager.CreateHelperFacde().ChangeDisplaySettingFor3DPlay((uint)device);
            return result;
        }

        /// <summary>
        /// 立体視再生終了したディスプレイ設定復元
        /// </summary>
        /// <returns>OK:true NG:false</returns>
        public static bool RestoreDisplaySettingFor3D()
        {
            bool result = false;
            result = PbFacadeManager.CreateHelperFacde().RestoreDisplaySettingFor3DPlay();
            return result;
        }

        /// <summary>
        /// ローカルデバイスから取得したデバイス対応ビット
        /// </summary>
        /// <param name="deviceBits">Engineからもらったデバイスの対応ビット</param>
        /// <param name="deviceList">保存用リスト</param>
        private static void CheckLocalDevices(uint deviceBits, List<EnumStereo3DDevice> deviceList)
        {
            // Each decoder guards against a null list or an empty mask itself, even though
            // GetAvailableStereo3DDevice has already tested the mask.
            if (deviceList == null || deviceBits == 0)
            {
                //非アクティブ
                return;
            }

            //NVIDIA 3Dビジョン
            if ((deviceBits & 0x00000001) == 1)
            {
                // Each test compares the masked value with the bit itself; for example, mask 0x5
                // adds NVIDIA_3D_VISION here and SUPER_D below.
                deviceList.Add(EnumStereo3DDevice.NVIDIA_3D_VISION);
            }

            //SONY バイオ3Dパネル
            if ((deviceBits & 0x00000002) == 2)
            {
                deviceList.Add(EnumStereo3DDevice.PELVOVAN_3D_PANEL);
            }

            //FUJITSU Super-D®
            if ((deviceBits & 0x00000004) == 4)
            {
                deviceList.Add(EnumStereo3DDevice.SUPER_D);
            }

        }

        /// <summary>
        /// HDMIデバイスから取得したデバイス対応ビットをチェック
        /// </summary>
        /// <param name="deviceBits">Engineからもらったデバイスの対応ビット</param>
        /// <param name="deviceList">保存用リスト</param>
        private static void CheckHDMIDevices(uint deviceBits, List<EnumStereo3DDevice> deviceList)
        {
            if (deviceList == null || deviceBits == 0)
            {
                //非アクティブ
                return;
            }

            // Any bit in the upper half word passes this test, but only 0x10000, 0x20000 and
            // 0x40000 add a device.
            if ((deviceBits & 0xffff0000) == 0)
            {
                //HDMIデバイスに対応する対応ビット0
                return;
            }

            //nvidia3D TV 
            if ((deviceBits & 0x00010000) == 0x00010000)
            {
                // For example, mask 0x30000 adds HDMI_NVIDIA and then HDMI_INTEL.
                deviceList.Add(EnumStereo3DDevice.HDMI_NVIDIA);
            }

            //Intel3D TV
            if ((deviceBits & 0x00020000) == 0x00020000)
            {
                deviceList.Add(EnumStereo3DDevice.HDMI_INTEL);
            }

            //AMD 3D TV
            if ((deviceBits & 0x00040000) == 0x00040000)
            {
                deviceList.Add(EnumStereo3DDevice.HDMI_AMD);
            }

        }

        /// <summary>
        /// 指定デバイスがシステムに存在しているかチェック
        /// </summary>
        /// <param name="device">チェックする立体視デバイス</param>
        private static bool IsDeviceValid(EnumStereo3DDevice device)
        {
            // Rebuilds the whole device list from the facade on every call, so each check queries
            // the facade again.
            return GetAvailableStereo3DDevice().Contains(device);
        }
    }
}
