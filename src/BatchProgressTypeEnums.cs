namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// Members have no explicit values, so they number implicitly from 0 in declaration order, with
    /// PROGRESS_UPLOAD as 0 and PROGRESS_TRANSCODE as 7. Reordering them changes the numeric
    /// values.
    /// </summary>
    public enum BatchProgressTypeEnums
    {
        /// <summary>
		/// 上传进度
		/// </summary>
		PROGRESS_UPLOAD,
        /// <summary>
        /// TTS进度
        /// </summary>
        PROGRESS_TTS,
        /// <summary>
        /// 录音任务上传进度
        /// </summary>
        PROGRESS_UNION_TASK_UPLOAD,
        /// <summary>
        /// 执行任务进度
        /// </summary>
        PROGRESS_EXECUTE_SPEAK_TASK,
        /// <summary>
        /// 合成音频处理进度
        /// </summary>
        PROGRESS_MERGE_AUDIO,
        /// <summary>
        /// 编辑设备进度
        /// </summary>
        PROGRESS_EDIT_DEV,
        /// <summary>
        /// 批量处理进度
        /// </summary>
        PROGRESS_PROCESS_TASK,
        /// <summary>
		/// 转码进度
		/// </summary>
		PROGRESS_TRANSCODE
    }
}
