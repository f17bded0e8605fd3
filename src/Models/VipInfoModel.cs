namespace zenmevik.Models
{
    /// <summary>
    /// A membership plan: index is its position in VipViewModel.VipInfoModels, productid goes
    /// into the order, realprice is the price in yuan.
    /// </summary>
    public class VipInfoModel
    {
        public int index { get; set; }
        public string productid { get; set; }
        public string realprice { get; set; }

        public VipInfoModel(int index, string productid, string realprice)
        {
            this.index = index;
            this.productid = productid;
            this.realprice = realprice;
        }
    }
}
