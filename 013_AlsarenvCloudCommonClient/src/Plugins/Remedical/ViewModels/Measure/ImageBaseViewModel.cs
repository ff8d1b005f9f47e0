/*
 * Base for the image tool view models. It takes the draw manager once, and StartNewDrawingShape
 * lets the subclass's CreateShape build a shape only when DrawManager.CanDraw is true. Otherwise
 * it shows a translated hint: the comment hint for ITextShape and the measure hint for any other
 * type.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    public abstract class ImageBaseViewModel<T>:ViewModel where T:class,ISimpleShape
    {
        protected readonly IDrawManager DrawManager;

        protected ImageBaseViewModel()
        {            
            DrawManager = AppManager.Instance.GetManager<IDrawManager>();
        }

        public void StartNewDrawingShape(Type type)
        {
            if (DrawManager.CanDraw)
            {
                CreateShape(type);
            }
            else
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage(type == typeof(ITextShape) ? TranslateHelper.Translate("DoNotSupportCommentKind") : TranslateHelper.Translate("DoNotSupportMeasureKind"));
            }
        }
        protected abstract void CreateShape(Type type);
    }
}
