/*
 * Fills three fixed lists for a painting page: two sets of style choices, each with a number, a
 * selection flag, a code string, a label and an image path, plus three output sizes. The
 * constructor fills them once. The first entry of each list is the only one created with true.
 * PaintingTypes2 is a smaller style set that reuses several PaintingTypes entries and adds one of
 * its own.
 */
using zenmevik.Models;
using System.Collections.ObjectModel;

namespace zenmevik.ViewModels
{
    class PaintingViewModel
    {
        public ObservableCollection<PaintingModel> PaintingTypes { get; set; } = new ObservableCollection<PaintingModel>();
        public ObservableCollection<PaintingModel> PaintingTypes2 { get; set; } = new ObservableCollection<PaintingModel>();
        public ObservableCollection<CreationTypeModel> PaintingSizes { get; set; } = new ObservableCollection<CreationTypeModel>();
        public PaintingViewModel()
        {
            initTemplateTypes();
            initTemplateTypes2();
            initTemplateSizes();
        }

        /// <summary>
        /// The first numeric argument is not the item's position in the list. For example, the
        /// third entry passes 4 and the fourth passes 6. Code that indexes the collection should
        /// use positions, not this number.
        /// </summary>
        private void initTemplateTypes()
        {
            PaintingTypes.Add(new PaintingModel(0, true, "401", "不限定", "/Assets/Images/create/paint0.png"));
            PaintingTypes.Add(new PaintingModel(2, false, "201", "日系动漫", "/Assets/Images/create/paint2.png"));
            PaintingTypes.Add(new PaintingModel(4, false, "101", "水墨", "/Assets/Images/create/paint4.png"));
            PaintingTypes.Add(new PaintingModel(6, false, "103", "油画", "/Assets/Images/create/paint6.png"));
            PaintingTypes.Add(new PaintingModel(7, false, "106", "水彩画", "/Assets/Images/create/paint7.png"));
            PaintingTypes.Add(new PaintingModel(9, false, "107", "插图", "/Assets/Images/create/paint9.png"));
            PaintingTypes.Add(new PaintingModel(10, false, "108", "剪纸风格", "/Assets/Images/create/paint10.png"));
            PaintingTypes.Add(new PaintingModel(12, false, "110", "2.5D人物", "/Assets/Images/create/paint12.png"));
            PaintingTypes.Add(new PaintingModel(13, false, "111", "肖像画", "/Assets/Images/create/paint13.png"));
            PaintingTypes.Add(new PaintingModel(14, false, "112", "黑白素描", "/Assets/Images/create/paint14.png"));
            PaintingTypes.Add(new PaintingModel(15, false, "113", "赛博朋克", "/Assets/Images/create/paint15.png"));
            PaintingTypes.Add(new PaintingModel(15, false, "114", "科幻风格", "/Assets/Images/create/paint16.png"));

        }

        /// <summary>
        /// Five styles. Four have the same arguments as entries in PaintingTypes, and the "202"
        /// entry exists only here.
        /// </summary>
        private void initTemplateTypes2()
        {
            PaintingTypes2.Add(new PaintingModel(0, true, "401", "不限定", "/Assets/Images/create/paint0.png"));
            PaintingTypes2.Add(new PaintingModel(2, false, "201", "日系动漫", "/Assets/Images/create/paint2.png"));
            PaintingTypes2.Add(new PaintingModel(7, false, "106", "水彩画", "/Assets/Images/create/paint7.png"));
            PaintingTypes2.Add(new PaintingModel(12, false, "110", "2.5D人物", "/Assets/Images/create/paint12.png"));
            PaintingTypes2.Add(new PaintingModel(13, false, "202", "美系动漫", "/Assets/Images/create/paint15.png"));
        }

        /// <summary>
        /// The middle string is a width:height text such as "768:1024", one per size. Each size
        /// also carries two image paths, and the first numeric argument here does match the list
        /// position (0, 1, 2).
        /// </summary>
        private void initTemplateSizes()
        {
            PaintingSizes.Add(new CreationTypeModel(0, true, "/Assets/Images/create/fangs.png","768:768", "/Assets/Images/create/fang.png"));
            PaintingSizes.Add(new CreationTypeModel(1, false, "/Assets/Images/create/shus.png","768:1024", "/Assets/Images/create/shu.png"));
            PaintingSizes.Add(new CreationTypeModel(2, false, "/Assets/Images/create/hengs.png","1024:768", "/Assets/Images/create/heng.png"));
        }
    }
}
