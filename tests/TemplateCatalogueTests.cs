/*
 * Checks CreationModel's template catalogue. Selecting a category narrows TemplateDatas to that
 * category, and "0" brings back the full list. GetCreationContentModel looks only in the list
 * currently shown.
 */
using System.Linq;
using Xunit;
using zenmevik.ViewModels;

namespace zenmevik.Tests
{
    public class TemplateCatalogueTests
    {
        [Fact]
        public void CategoryFilter_KeepsOnlyThatCategory_AndAllRestoresTheCatalogue()
        {
            var model = new CreationModel();
            int all = model.TemplateDatas.Count;

            // Category "3" holds seven templates.
            model.SelectTemplateTypeCommand.Execute("3");
            Assert.Equal(7, model.TemplateDatas.Count);
            Assert.All(model.TemplateDatas, t => Assert.Equal("3", t.type));

            model.SelectTemplateTypeCommand.Execute("0");
            Assert.Equal(all, model.TemplateDatas.Count);
        }

        [Fact]
        public void PromptIdLookup_SearchesOnlyTheVisibleList()
        {
            var model = new CreationModel();
            Assert.Equal("智能写作", model.GetCreationContentModel("56").title);
            // A saved work reopens by its promptId on a fresh, full catalogue.
            Assert.Equal("公司或产品起名", model.GetCreationContentModel("102").title);

            // After filtering to "7", id "56" falls outside the visible list and gives null, while
            // GetDocumentModel still finds "151".
            model.SelectTemplateTypeCommand.Execute("7");
            Assert.Equal("公司或产品起名", model.GetCreationContentModel("102").title);
            Assert.Null(model.GetCreationContentModel("56"));
            Assert.Equal("公文写作", model.GetDocumentModel("151").title);
        }
    }
}
