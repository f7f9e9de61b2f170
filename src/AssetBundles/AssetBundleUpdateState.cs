namespace AssetBundles
{
    /// <summary>
    /// 资源更新状态
    /// </summary>
	public enum AssetBundleUpdateState
	{
		/// <summary>
		/// Nothing started yet.
		/// </summary>
		None,
        /// <summary>
        /// 请求下载地址
        /// </summary>
        RequestDownloadURL,
        /// <summary>
        /// 请求资源版本
        /// </summary>
        RequestBundleVersion,

        /// <summary>
        /// 请求下载至资源整合文件
        /// </summary>
        RequestDownloadBundleManifest,
        /// <summary>
        /// 请求初始化资源管理
        /// </summary>
        RequestAssetBundleManagerInitialize,

        /// <summary>
        /// 开始加载本地资源
        /// </summary>
        LoadAssetBundleInfo,

        /// <summary>
        /// 加载本地资源版本信息
        /// </summary>
        LoadStreamingAssetInfo,

		/// <summary>
		/// 开始更新资源
		/// </summary>
		StartLoad,

		/// <summary>
		/// Streaming路径使用www下载
		/// </summary>
		StreamingDownload,

		/// <summary>
		/// 网络路径下载
		/// </summary>
		NetWorkDownload,

		/// <summary>
		/// 更新文件本地缓存
		/// </summary>
		DownloadCaching,

		/// <summary>
		/// 结束
		/// </summary>
		Finsh
	}
}
