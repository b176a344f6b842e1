/*
 * Static purchase entry points backed by one Purchaser shared by all instances; each IAPCtrl Awake
 * calls its Init.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ZALNERIO
{
    public class IAPCtrl : MonoBehaviour
    {
        static Purchaser _Purchaser = new Purchaser();

        void Awake()
        {
            _Purchaser.Init();
        }

        public static void BuyProduct(string productId, Action<bool> iapResult)
        {
            _Purchaser.ResetCallback();
            // The caller's callback is attached before BuyProductID starts the purchase.
            _Purchaser.IapResult += iapResult;
            _Purchaser.BuyProductID(productId);
        }

        /// <summary>
        /// 检测订阅产品收据
        /// </summary>
        public static void CheckSubscribeReceipt()
        {
            _Purchaser.CheckSubscribeReceipt();
        }
    }
}
