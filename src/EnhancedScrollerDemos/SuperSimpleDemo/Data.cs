using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This is the data object that describes the data for the cell.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Gallery rows take their pictures from AllImages.tex by index, not from this field.
        /// </summary>
        public string someText;
    }
}
