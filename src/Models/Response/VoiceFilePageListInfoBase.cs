/*
 * Voice file reply wrappers. None uses JsonProperty, so keys are matched by property names, and
 * each list starts empty, so an omitted list reads as empty rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class VoiceFilePageListInfo
    {
        public int Total { get; set; }

        public List<VoiceFileSimpleInfo> VoiceFileList { get; set; } = new List<VoiceFileSimpleInfo>();
    }

    public class VoiceFileListInfo
    {
        public List<VoiceFileInfo> VoiceFileList { get; set; } = new List<VoiceFileInfo>();
    }

    public class DeleteVoiceResultInfo
    {
        public List<string> FailedFileIdList { get; set; } = new List<string>();
    }
}
