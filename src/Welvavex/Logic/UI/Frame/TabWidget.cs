/*
 * Holds the widget set shared by tab content frames. TabWidgets keeps a frame root plus refresh
 * hooks for subclasses to override. TabWidgetFact is a lazily created singleton that stores one
 * TabWidgets and creates a plain one on demand. Destroying the factory destroys the widget root
 * and clears the singleton, so the next GetInstance builds a new factory with no widgets.
 */
using UnityEngine;

namespace Welvavex.Logic.UI.Frame{
	public class TabWidgets
	{
		protected GameObject frameRoot = null;
		
		public TabWidgets()
		{
		}
		
		protected GameObject FrameRoot
		{
			get {
				return frameRoot;
			}
			set {
				frameRoot = value;
			}
		}
		//外面调用， set frameroot，子类不用重载
		public TabWidgets GetDefaultWidget(GameObject _frameRoot)
		{
			// A null root keeps the old root and skips both hooks. Otherwise ReFreshSomething runs
			// before ReFreshAll, and its return value is ignored.
			if (null != _frameRoot)
			{
				frameRoot = _frameRoot;
                ReFreshSomething ();
				ReFreshAll();
			}
			return this;
		}
		public virtual void ReFreshAll()
		{
			
		}
        public virtual bool ReFreshSomething()
        {
            return false;
        }
		public virtual void Destroy()
		{
        if ( null != frameRoot)
        {
            // DestroyImmediate removes the root object at once rather than at the end of the
            // frame.
            Object.DestroyImmediate(frameRoot);
            frameRoot = null;
        }
		}
	}

	public class TabWidgetFact
	{
		private TabWidgets widgets = null;
		private static TabWidgetFact instance = null;
		private TabWidgetFact(){
			
		}
		public static TabWidgetFact GetInstance()
		{
			if(instance == null)
			{
				instance = new TabWidgetFact();
				
			}
			return instance;
		}
		public TabWidgets Widgets
		{
			get{ return widgets; }
			set{ widgets = value; }
		}
		public TabWidgets GetDefaultWidget(GameObject root)
		{
			if(widgets != null)
			{
				return widgets.GetDefaultWidget(root);
			}
			else
			{
				widgets = new TabWidgets();
				return widgets.GetDefaultWidget(root);
			}
		}

		public void Destroy()
		{
			if(null != widgets)
			{
				widgets.Destroy();
			}
			widgets = null;
            instance = null;
		}
		
	}
}
