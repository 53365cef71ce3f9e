// Stands in for the renderer base types of Xamarin.Forms.Platform.Android (IVisualElementRenderer, ElementChangedEventArgs<T>, DefaultRenderer, AppCompat.ViewRenderer<TView,TNativeView>, AppCompat.FrameRenderer): a native view that follows a Forms element's properties; the headless screen creates one for each shown view (the DefaultRenderer where its type has no [ExportRenderer]).
using System;
using System.ComponentModel;
using global::Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Only these two members are here; the real interface also has the ElementChanged event, the
    /// View property and others.
    /// </summary>
    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement NewElement { get; }

        public TElement OldElement { get; }
    }

    /// <summary>The view of an element whose type has no renderer of its own.</summary>
    public class DefaultRenderer : global::Android.Views.ViewGroup, IVisualElementRenderer
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }

        public VisualElement Element { get; private set; }

        /// <summary>
        /// Only stores the element; the real renderer also raises ElementChanged and builds child
        /// views for the element's children.
        /// </summary>
        public void SetElement(VisualElement element) => Element = element;
    }

    /// <summary>Ties a renderer to its element: swaps the element, follows its PropertyChanged and raises OnElementChanged.</summary>
    internal sealed class RendererElement<TElement> where TElement : VisualElement
    {
        private readonly Action<ElementChangedEventArgs<TElement>> _elementChanged;
        private readonly PropertyChangedEventHandler _propertyChanged;

        public RendererElement(Action<ElementChangedEventArgs<TElement>> elementChanged, PropertyChangedEventHandler propertyChanged)
        {
            _elementChanged = elementChanged;
            _propertyChanged = propertyChanged;
        }

        public TElement Element { get; private set; }

        public void Set(VisualElement element)
        {
            if (element != null && !(element is TElement))
                throw new ArgumentException($"Element is not of type {typeof(TElement)}", nameof(element));
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= _propertyChanged;
            Element = (TElement)element;
            if (Element != null)
                Element.PropertyChanged += _propertyChanged;
            _elementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.ViewGroup, IVisualElementRenderer
        where TView : View
        where TNativeView : global::Android.Views.View
    {
        private readonly RendererElement<TView> _element;

        protected ViewRenderer(Context context) : base(context)
        {
            _element = new RendererElement<TView>(e => OnElementChanged(e), (s, e) => OnElementPropertyChanged(s, e));
        }

        public TView Element => _element.Element;

        VisualElement IVisualElementRenderer.Element => Element;

        public TNativeView Control { get; private set; }

        public void SetElement(VisualElement element) => _element.Set(element);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>Makes the native view this renderer's only child.</summary>
        protected void SetNativeControl(TNativeView control)
        {
            if (Control == control)
                return;
            if (Control != null)
                RemoveView(Control);
            Control = control;
            if (control != null)
                AddView(control);
        }
    }

    /// <summary>A Frame drawn as a card.</summary>
    public class FrameRenderer : global::AndroidX.CardView.Widget.CardView, IVisualElementRenderer
    {
        private readonly RendererElement<Frame> _element;

        /// <summary>
        /// No Frame property, such as corner radius, background colour or shadow, is applied, and
        /// the Frame's content gets no child view, unlike the real FrameRenderer.
        /// </summary>
        public FrameRenderer(Context context) : base(context)
        {
            _element = new RendererElement<Frame>(e => OnElementChanged(e), (s, e) => OnElementPropertyChanged(s, e));
        }

        public Frame Element => _element.Element;

        VisualElement IVisualElementRenderer.Element => Element;

        public void SetElement(VisualElement element) => _element.Set(element);

        protected virtual void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
