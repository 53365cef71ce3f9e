// Stands in for the namespaces of Syncfusion's combo box package, which AddJournalViewModel, AuthDataPage, AddResultPage.3 and ServiceRecipientDetailPage.2 import without using a type of them.
namespace Syncfusion.XForms.ComboBox
{
    internal static class ComboBoxNamespace
    {
    }
}

namespace Syncfusion.SfComboBox.XForms
{
    internal static class ComboBoxNamespace
    {
    }
}
