/*
 * Maps the SD cards of an IPC camera: a list of cards, each with an index, a total space and a
 * free space. Used space is TotalSpace minus FreeSpace; for example, 30720 - 10240 = 20480 MB.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// IPC的SD卡信息
    /// </summary>
    public class IpcDeviceSdCardsInfo
    {
        [JsonProperty("sdCardList")]
        public IpcDeviceSdCardInfo[] SdCardList { get; set; } = Array.Empty<IpcDeviceSdCardInfo>();
    }

    public class IpcDeviceSdCardInfo
    {
        [JsonProperty("cardIndex")]
        public int CardIndex { get; set; }

        /// <summary>
        /// 总容量（MB）
        /// </summary>
        [JsonProperty("totalSpace")]
        public long TotalSpace { get; set; }

        /// <summary>
        /// 剩余容量（MB）
        /// </summary>
        [JsonProperty("freeSpace")]
        public long FreeSpace { get; set; }
    }
}
