// Stands in for Android.Views.LayoutInflater (Mono.Android): builds the view tree of a layout resource from its XML
// (Resources/layout/<name>.xml beside the app): each element becomes the Android.Widget view of that name
// (other names: a plain ViewGroup or View), with its android:id and android:text.
using System;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        private readonly Context _context;

        public LayoutInflater(Context context)
        {
            _context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root)
        {
            string file = ResourceIndex.GetFile("layout", "Layout", resource);
            if (file == null) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
            var view = Create(XDocument.Load(file).Root);
            root?.AddView(view);
            return root ?? view;
        }

        private View Create(XElement element)
        {
            View view;
            switch (element.Name.LocalName)
            {
                case "TextView": view = new TextView(_context); break;
                case "EditText": view = new EditText(_context); break;
                case "Button": view = new Button(_context); break;
                case "ProgressBar": view = new ProgressBar(_context); break;
                case "FrameLayout": view = new FrameLayout(_context); break;
                case "LinearLayout": view = new LinearLayout(_context); break;
                // Android throws an InflateException for a tag that names no loadable view class;
                // here such a tag falls back instead.
                default: view = element.HasElements ? new ViewGroup(_context) : new View(_context); break;
            }

            string id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
            {
                int slash = id.IndexOf('/');
                view.Id = ResourceIndex.GetId("Id", slash < 0 ? id : id.Substring(slash + 1));
            }

            if (view is TextView textView)
            {
                string text = (string)element.Attribute(AndroidNs + "text");
                if (text != null) textView.Text = text.StartsWith("@string/") ? Resources.GetStringValue(text.Substring(8)) ?? text : text;
            }

            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements()) group.AddView(Create(child));
            }
            return view;
        }
    }
}
