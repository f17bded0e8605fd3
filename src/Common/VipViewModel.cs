using zenmevik.Models;
using System.Collections.ObjectModel;

namespace zenmevik.Common
{
    /// <summary>
    /// The membership plans shown by VipView. Each plan's index is its position, and plan 0 is the
    /// one the coupon applies to.
    /// </summary>
    public class VipViewModel
    {
        public ObservableCollection<VipInfoModel> VipInfoModels { get; set; } = new ObservableCollection<VipInfoModel>();

        public VipViewModel()
        {
            VipInfoModels.Add(new VipInfoModel(0, "1", "68"));
            VipInfoModels.Add(new VipInfoModel(1, "2", "168"));
            VipInfoModels.Add(new VipInfoModel(2, "3", "298"));
        }
    }
}
