/*
 * Creates one Payment_UC on the first GetInstance call and returns that same IPayment on every
 * later call.
 */
using Welvavex.Logic.Pay;
using Welvavex.Base.Pay;
namespace Welvavex.Logic.Pay
{
    public class PaymentFactory
    {
        public PaymentFactory()
        {
        }

        private static IPayment instance = null;

        public static IPayment GetInstance()
        {
            if (null == instance)
            {
                instance = new Payment_UC();
            }
            return instance;
        }
    }

}
