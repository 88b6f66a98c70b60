/*
 * Scroller cell view that holds references to two image objects, so that other code can fill in
 * each cell's content.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    public class CellView : EnhancedScrollerCellView
    {
        public GameObject Image1;
        public GameObject Image2;

        public void SetData(Data data)
        {

        }
    }
}
