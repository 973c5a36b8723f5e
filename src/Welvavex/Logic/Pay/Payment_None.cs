/*
 * IPayment that lists shop products but buys nothing. Start loads the iOS shop table, wraps each
 * row in a Product grouped by the row's tab, then unloads the table. Buy does nothing, and
 * Shutdown empties the groups.
 */
using System.Collections.Generic;
using Welvavex.Base.Pay;
using Welvavex.Logic.Util;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role;
using Welvavex.Logic.Pay;
using Welvavex.Base.Plat;
using Welvavex.Base.Db;

namespace Welvavex.Logic.Pay
{
    public class Product_None : Product
    {
        /// <summary>
        /// Shop table row for this product; Payment_None itself builds plain Product objects rather
        /// than this type.
        /// </summary>
        public shop_info.shop_info_data data;
    }

    public class Payment_None : IPayment
    {
        private IPlatform platform = null;


        /// <summary>
        /// Products grouped by the row's tab number, kept in the table's enumeration order within
        /// each tab.
        /// </summary>
        Dictionary<int, List<Product>> allProductDict = new Dictionary<int, List<Product>>();

        public Payment_None()
        {
        }

        public void Start()
        {
            Init();
        }

        public List<Product> GetProductsbyTab(int tab)
        {
            // The indexer throws KeyNotFoundException for a tab that has no rows, or when Start
            // has not run.
            return allProductDict[tab];
        }
        
        public void Buy(EventDataBase requestData)
        {
        }

        /// <summary>
        /// Clears only the groups; a later Start rebuilds them from the table.
        /// </summary>
        public void Shutdown()
        {
            allProductDict.Clear();
        }

        private void Init()
        {
            shop_info_ios.LoadAllData();
            foreach (KeyValuePair<int, shop_info_ios.shop_info_ios_data> itr in shop_info_ios.dataMap)
            {
                shop_info_ios.shop_info_ios_data data = itr.Value;
                Product product = new Product();
                product.data = data;
                // The first row of a tab creates that tab's list; later rows append to it.
                if (allProductDict.ContainsKey(data.tab))
                {
                    allProductDict[data.tab].Add(product);
                }
                else
                {
                    List<Product> productList = new List<Product>();
                    allProductDict.Add(data.tab, productList);
                    productList.Add(product);
                }
            }
            // The table is unloaded once every row is wrapped; the products keep references to the
            // row objects.
            shop_info_ios.UnLoadAllData();
        }
    }
}
