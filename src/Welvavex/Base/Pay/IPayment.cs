/*
 * Declares a payment service with explicit start and shutdown, listing Product entries by integer
 * tab and buying from an EventDataBase request.
 */
using System.Collections.Generic;
using Welvavex.Base.Pay;
using Welvavex.Base.Plat;
using Welvavex.Base.Util;
using Welvavex.Base.Event;

namespace Welvavex.Base.Pay {
    public interface IPayment {
        void Start();
        void Shutdown();
        List<Product> GetProductsbyTab(int tab);
        void Buy(EventDataBase requestData);
    }

}
