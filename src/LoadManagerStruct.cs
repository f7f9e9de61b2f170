/*
 * Nested data types for LoadManager's Resources loading: MResourceRequest is one caller's pending
 * load, LoadReflection counts in-flight loads per path and type, and GroupReflectionStruct is the
 * per-batch counter that DoResourcesUpdate rebuilds on each pass.
 */
using UnityEngine;
using System;
using AssetBundles;

public partial class LoadManager
{
    //类->变量
    //资源加载等待状态
    class MResourceRequest
    {
        public string path { get; set; }    //加载对象的路径
        public bool isAssetBundle;     //是否是AssetBundle资源
        public Type type;    //加载对象的类型
        public bool doFinsh;    //完成加载对象
        public ResourceRequest request;    //Resources加载该对象加载
        public AssetBundleLoadAssetOperation bundleOp;     //AssetBundle加载对象
        public Action<UnityEngine.Object> action;       //完成加载该对象执行的方法
		public string key = string.Empty;    //key是保留一个你自己要记录的一个字符串,超过两个则每个都记录
        public string group = string.Empty;       //标记多次完成之后依次执行
    }

    class LoadReflection
    {
        public Type type;
        public string path;
        public int reflTimes;
    }

    public struct GroupReflectionStruct
    {
        public string tip;
        public Action<UnityEngine.Object> action;
        /// <summary>
        /// Undelivered requests left in the batch.
        /// </summary>
        public int reflection;
    }
}
