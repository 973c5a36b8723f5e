/*
 * Builds a product catalog grouped by tab from the shop_info_ios table, and sends purchase
 * requests to the platform factory. Start must run before GetProductsbyTab, because Init fills the
 * dictionary, and Shutdown empties it again. Buy passes PayCallBack as the completion handler,
 * which only logs.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Base.Plat;
using Welvavex.Base.Plat.UC;
using Welvavex.Base.Event;
using Welvavex.Base.Pay;

namespace Welvavex.Logic.Pay
{
    public class Payment_UC : IPayment
    {
        private IPlatform platform;

        public Payment_UC()
        {
        }

        public void Start()
        {
            Init();
        }

        public List<Product> GetProductsbyTab(int tab)
        {
            // Throws KeyNotFoundException when no row had this tab, or before Start or after
            // Shutdown. The stored list itself is returned, so edits to it change the catalog.
            return allProductDict[tab];
        }

        Dictionary<int, List<Product>> allProductDict = new Dictionary<int, List<Product>>();

        private void Init()
        {
            shop_info_ios.LoadAllData();
            foreach (var pa in shop_info_ios.dataMap)
            {
                shop_info_ios.shop_info_ios_data data = pa.Value;
                Product product = convertProduct(data);
                int tab = data.tab;
                // The first row of a tab creates its list and later rows append, so order within a
                // tab follows dataMap enumeration.
                if (allProductDict.ContainsKey(tab))
                {
                    allProductDict[tab].Add(product);
                }
                else
                {
                    List<Product> plist = new List<Product>();
                    allProductDict.Add(tab, plist);
                    plist.Add(product);
                }
            }
			// Releases the table once every row is wrapped in a Product.
			shop_info_ios.UnLoadAllData();
        }

        private Product convertProduct(shop_info_ios.shop_info_ios_data data)
        {
            Product product = new Product_UC()
            {
                data = data
            };
            return product;
        }

        public void Buy(EventDataBase requestData)
        {                
            Debug.Log("====Payment buy star");
   			PlatformFactory.GetInstance().PaymentRequest(requestData, PayCallBack);
            Debug.Log("====Payment buy end");
        }

        public void PayCallBack(EventDataBase data)
        {
            Debug.Log("====pay call back star");

            Debug.Log("====pay call back end");
        }

        public void Shutdown()
        {
            allProductDict.Clear();
        }
    }
}
