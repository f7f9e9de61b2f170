/*
 * Shows an update prompt and then a download progress readout for an AssetBundleUpdate owner.
 * CreateUI returns the existing singleton instance or clones the prefab from Resources. WaitClick
 * runs as a coroutine. It waits for ClickYes or ClickCancel only when on a carrier data network
 * with more than 2 MB to fetch, and otherwise accepts on its own. On acceptance, WaitDownload
 * copies the owner's progress fields to the UI every frame. On refusal, the panel clears the
 * singleton, destroys itself and unlinks from the owner.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace AssetBundles
{
    /// <summary>
    /// One bundle entry: its name and its hash string, serializable so Unity can fill it from data.
    /// </summary>
    [System.Serializable]
    public class StreamingAssetBundle
    {
        public string name;
        public string hash128;
    }

    [System.Serializable]
    public class StreamingAssetBundleInfo
    {
        /// <summary>
        /// Starts as an empty list rather than null, so code can iterate over an info object that
        /// has no bundles.
        /// </summary>
        public System.Collections.Generic.List<StreamingAssetBundle> bundles = new System.Collections.Generic.List<StreamingAssetBundle>();
    }

    public class UpdateTestingUI : BaseISingleton<UpdateTestingUI>
    {
        public AssetBundleUpdate owner;
        /// <summary>
        /// Set by either button handler and polled by the wait loop in WaitClick; the choice itself
        /// is stored on the owner.
        /// </summary>
        bool isClick = false;
        public Text downloadTipInfo;
        public Text downloadInfo;
        public Slider downloadProgress;
        public GameObject tip1;
        public GameObject tip2;
        public GameObject tip2_info;


        // Use this for initialization
        void Start()
        {
            tip2_info.GetComponent<Text>().text = "建议在WIFI环境下进行";
        }

        public void ClickYes()
        {
            owner.downloadNetworkYes = true;
            isClick = true;
        }

        public void ClickCancel()
        {
            owner.downloadNetworkYes = false;
            isClick = true;
        }

        /// <summary>
        /// Stores the owner so the button handlers can write the decision to it.
        /// </summary>
        public IEnumerator WaitClick(AssetBundleUpdate owner)
        {
            this.owner = owner;

            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }

            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                // Converts bytes to megabytes. For example, 3,145,728 bytes gives 3.0, which is
                // more than 2, so the prompt waits for a click. 1,048,576 bytes gives 1.0, which
                // is accepted without asking.
                if ((owner.newDownloadFromNetworkSize / 1024.0f / 1024.0f) > 2.0f)
                {
                    downloadTipInfo.text =
                                string.Format("检测到当前有新的游戏版本，是否安装更新包？\r\n更新下载需要消耗{0:f2}M流量，建议在WIFI环境下进行更新。\r\n(选择\"取消\"则退出游戏)",
                                                    owner.newDownloadFromNetworkSize / 1024.0f / 1024.0f);
                    // Yields one frame per pass until ClickYes or ClickCancel sets isClick.
                    while (!isClick)
                    {
                        yield return null;
                    }
                }
                else 
                {
                    // A small download is accepted without asking, and tip1 is swapped for tip2.
                    owner.downloadNetworkYes = true;
                    tip1.SetActive(false);
                    tip2.SetActive(true);
                }
            }
            else
            {
                // Any reachability other than a carrier data network is accepted without a prompt.
                owner.downloadNetworkYes = true;
                tip1.SetActive(false);
                tip2.SetActive(true);
            }
            // Waits one frame before acting on the decision.
            yield return null;
            Debug.Log("包大小：" + owner.newDownloadFromNetworkSize);
            if (owner.downloadNetworkYes)
            {
                downloadProgress.value = 0.0f;
                StartCoroutine(WaitDownload(owner));
            }
            else
            {
                // Clearing the singleton lets the next CreateUI call make a fresh panel instead of
                // returning this destroyed one.
                BaseISingleton<UpdateTestingUI>.instance = null;
                Destroy(gameObject);
                owner.testingUI = null;
            }
        }

        public IEnumerator WaitDownload(AssetBundleUpdate owner)
        {
            yield return null;
            // Runs until the owner clears isInNetDoloading, refreshing the text and slider once
            // per frame.
            while (owner.isInNetDoloading)
            {
                // The percent is truncated to two decimals. For example, netProgress 0.123456
                // becomes 1234.56, then the int 1234, then 12.34.
                downloadInfo.text = string.Format("{0:f2}% ({1:f2}M/{2:f2}M)", (int)(owner.netProgress * 10000f) / 100f,
                    owner.currentNetDownloadSize / 1024.0f / 1024.0f, owner.totalNetDownloadSize / 1024.0f / 1024.0f);
                downloadProgress.value = owner.netProgress;
                yield return null;
            }
        }

        /// <summary>
        /// Loads the prefab only when no instance is registered; otherwise it hands back the
        /// existing one.
        /// </summary>
        public static UpdateTestingUI CreateUI()
        {
            if (BaseISingleton<UpdateTestingUI>.instance == null)
            {
                GameObject go = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Load/Prefabs/UpdateTestingUI"));
                return go.GetComponent<UpdateTestingUI>();
            }
            else
            {
                return BaseISingleton<UpdateTestingUI>.instance;
            }
        }
    }
}
