using System;
using System.Drawing;

namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// An element on the badge canvas, in badge units; it tells the designer when it is selected.
    /// </summary>
    public interface IDesignerObject : ICloneable
    {
        string Name { get; set; }

        PointF Location { get; set; }

        SizeF Size { get; set; }

        event Action<IDesignerObject> Selected;

        void Select();
    }
}
