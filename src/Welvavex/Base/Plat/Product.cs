using Welvavex.Base.Db;

namespace Welvavex.Base.Plat
{
    /// <summary>
    /// One goods row of the shop, as the payment services list it.
    /// </summary>
    public class Product
    {
        public shop_info_ios.shop_info_ios_data data;
    }
}

namespace Welvavex.Base.Plat.UC
{
    /// <summary>
    /// A product sold through the UC payment service.
    /// </summary>
    public class Product_UC : Welvavex.Base.Plat.Product
    {
    }
}
