/*
 * Builds the option lists for an article-writing settings page. Style chips, reader chips and
 * article types with their templates come from a dictionary request. Preset entries come from
 * APP.OriSetArray, and there are three change-type tabs. initTemplate is async and started from
 * the constructor, so the server-backed collections may fill in after construction while the other
 * lists are ready at once. Choosing an article type rebuilds ArticleName from that type's list and
 * makes its first template the current APP.ArticleString. Choosing a template by index sets
 * APP.ArticleString to that template's title. APP.ArticleString is shared state written by the
 * initial load and by both commands.
 */
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
namespace zenmevik.ViewModels
{
    class OriginalSetViewModel
    {
        public RelayCommandBase SelectSetTypeCommand { get; set; }

        public RelayCommandBase SelectSetNameCommand { get; set; }
        // 阅读组件

        public ObservableCollection<CreationTypeModel> ReaderContent { get; set; } = new ObservableCollection<CreationTypeModel>();
        
        // 风格组件
        public ObservableCollection<CreationTypeModel> StyleContent { get; set; } = new ObservableCollection<CreationTypeModel>();

        // 文章类型
        public ObservableCollection<OriginalModel> ArticleType { get; set; } = new ObservableCollection<OriginalModel>();

        // 模板
        public ObservableCollection<CreationTypeModel> ArticleName { get; set; } = new ObservableCollection<CreationTypeModel>();

        public ObservableCollection<TypeModel> TypeList { get; set; } = new ObservableCollection<TypeModel>();

        /// <summary>
        /// One OriModel per entry of APP.OriSetArray, each created with 0 as its first argument and
        /// the entry's text.
        /// </summary>
        public ObservableCollection<OriModel> SelectContent { get; set; } = new ObservableCollection<OriModel>();

        /// <summary>
        /// Holds the server's "articleType" array. It stays empty until initTemplate's request
        /// succeeds, so insertTypeName adds nothing before that.
        /// </summary>
        JArray articleTypeArray = new JArray();
        /// <summary>
        /// initTemplate is not awaited, so initSelect and InitTypeList may run before the
        /// dictionary response arrives. If the request returns null or a code other than "200", the
        /// style, reader, type and template lists all stay empty.
        /// </summary>
        public OriginalSetViewModel()
        {
            initTemplate();
            
            initSelect();
            
            InitTypeList();

            SelectSetTypeCommand = new RelayCommandBase();
            SelectSetTypeCommand.DoCanExecute = o => { return true; };
            SelectSetTypeCommand.DoExecute = SelectTemplateType;

            SelectSetNameCommand = new RelayCommandBase();
            SelectSetNameCommand.DoCanExecute = o => { return true; };
            SelectSetNameCommand.DoExecute = SelectTemplateName;
        }
        private void initSelect()
        {
            foreach (var item in APP.OriSetArray)
            {
                SelectContent.Add(new OriModel(0,item.ToString()));
            }
        }

        private async void initTemplate()
        {
            JObject data = new JObject();
            data.Add("content", "wirteSetting");
            JObject response = await RequestApi.GetDictInfo(data);
            // The response needs "code" and "data". data is turned into text and parsed again as a
            // JObject, so it must contain "style", "reader" and "articleType" arrays.
            if (response != null && response["code"].ToString() == "200")
            {
                var dict = (JObject)JsonConvert.DeserializeObject(response["data"].ToString());
                var styleArray = (JArray)dict["style"];
                var readerArray = (JArray)dict["reader"];
                // articleTypeArray must be set before insertData, because insertTypeName reads it
                // at the end of insertData.
                articleTypeArray = (JArray)dict["articleType"];
                insertData(styleArray,readerArray);
            }
        }
        /// <summary>
        /// The parameter must be a boxed int index into ArticleType. insertTypeName passes each loop
        /// position as the first argument, so entry i is expected to report index i.
        /// </summary>
        private void SelectTemplateType(object o)
        {
            ArticleName.Clear();
            // 根据index获取信息
            OriginalModel originalModel = ArticleType[(int)o];
            // ArticleName has already been cleared at this point. If the entry's own index does
            // not match o, the list stays empty. For example, o = 2 rebuilds only if
            // ArticleType[2].index is 2.
            if (originalModel.index.ToString() == o.ToString())
            {
                // The list stored at 467 is round-tripped through JSON to get a JArray.
                JArray jsonArray = JsonConvert.DeserializeObject<JArray>(JsonConvert.SerializeObject(originalModel.list));
                for (int i = 0; i < jsonArray.Count; i++)
                {
                    // Only the first template is marked selected, and its text becomes
                    // APP.ArticleString.
                    bool isSelect = true;
                    if (i != 0)
                    {
                        isSelect = false;
                    } else
                    {
                        APP.ArticleString =jsonArray[i].ToString();
                    }
                    ArticleName.Add(new CreationTypeModel(i, isSelect,o.ToString(), jsonArray[i].ToString(),""));
                }
            }
        }

        private void SelectTemplateName(object o)
        {
            // o must be a boxed int inside ArticleName's range. Anything else throws when it is
            // cast or indexed.
            int index = (int)o;
            APP.ArticleString = ArticleName[index].title;
        }
        /// <summary>
        /// Every style and reader item is added with 0 and true. Each array element is cast to
        /// string, so the arrays are expected to hold string values.
        /// </summary>
        private void insertData(JArray styleArray,JArray readerArray)
        {
            
            // 风格组件
            foreach (string item in styleArray)
            {
                //根据查询结果去创建界面元素
               StyleContent.Add(new CreationTypeModel(0,true, "0", item, ""));
            }

            // 阅读组件
            foreach (string item in readerArray)
            {
                //根据查询结果去创建界面元素
                ReaderContent.Add(new CreationTypeModel(0, true,"0", item,""));
            }
            insertTypeName();
        }
       /// <summary>
       /// Only the first type (i == 0) is marked selected and has its templates loaded into
       /// ArticleName, with its first template stored in APP.ArticleString. For example, three
       /// types whose first list has four items give three ArticleType entries and four ArticleName
       /// entries. Every type object needs "id", "name", "content" and "list".
       /// </summary>
       private void insertTypeName()
        {
            // 文章类型
            for (int i = 0; i < articleTypeArray.Count; i++)
            {
                bool isSelect;
                JObject typeObject = (JObject)articleTypeArray[i];
                if (i != 0)
                {
                    isSelect = false;
                } else
                {
                    isSelect = true;
                    var list =(JArray)typeObject["list"];
                    for (int j = 0; j < list.Count; j++)
                    {
                        bool isContent= true;
                        if (j != 0)
                        {
                            isContent = false;
                        } else
                        {
                            APP.ArticleString=list[j].ToString();
                        }
                        ArticleName.Add(new CreationTypeModel(j, isContent, typeObject["id"].ToString(),list[j].ToString(), ""));
                    }
                }
                ArticleType.Add(new OriginalModel(i, typeObject["name"].ToString(), typeObject["id"].ToString(), typeObject["content"].ToString(),typeObject["list"].ToArray(),isSelect));
            }
        }

        /// <summary>
        /// Marks as selected the tab whose position, as a string, equals APP.ChangeType. For
        /// example, ChangeType "1" selects the second tab. A value outside "0" to "2" selects none.
        /// </summary>
        private void InitTypeList()
        {
            // 润色  改写  创意
            string[] types = new string[3] {"润色","改写","创意"};
            for (int i = 0;i< 3;i++)
            {
                bool isSelect = false;
                if (APP.ChangeType == i.ToString())
                {
                    isSelect = true;
                }
                TypeList.Add(new TypeModel(i,types[i],isSelect));
            }
        }
    }
}
