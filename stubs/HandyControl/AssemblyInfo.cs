// Stand-in for HandyControl: maps the XAML namespace the pages use (xmlns:hc) to HandyControl.Controls.
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]
