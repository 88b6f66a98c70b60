using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SuperSimpleDemo {
    /// <summary>
    /// Feeds the scroller two pictures per row and, when AdsSequence is not empty, swaps every row
    /// whose first slot index is a multiple of adOffset for a promotional row.
    /// </summary>
    public class SimpleDemo : MonoBehaviour, IEnhancedScrollerDelegate {
        private AllImages allImages;
        private SmallList<Data> _data;
        public EnhancedScroller scroller;
        public EnhancedScrollerCellView cellViewPrefab;
        [SerializeField] CustomAds ads_script;

        private int ImagesCount;
        private int tempIndex;
        private int newindex;

        private void Start()
        {
            // Needs exactly one active object tagged IMAGES carrying AllImages before the scroller
            // asks for cells.
            allImages = GameObject.FindGameObjectWithTag("IMAGES").GetComponent<AllImages>();
            scroller.Delegate = this;

            ads_script = FindObjectOfType<CustomAds>();

        }

        IEnumerator Start_Ads()
        {
            // A zero wait still defers the lookups to a later frame, after other Start methods
            // have run.
            yield return new WaitForSeconds(0);
            allImages = GameObject.FindGameObjectWithTag("IMAGES").GetComponent<AllImages>();
            scroller.Delegate = this;

            ads_script = FindObjectOfType<CustomAds>();
        }

        #region Load Data
        private void LoadLargeData()
        {
            scroller.ReloadData();
        }
        private void LoadSmallData()
        {
            scroller.ReloadData();
        }
        #endregion

        #region UI Event Handlers
        public void LoadLargeDataButton_OnClick()
        {
            LoadLargeData();
        }

        public void LoadSmallDataButton_OnClick()
        {
            LoadSmallData();
        }
        #endregion

        #region EnhancedScroller Handlers

        /// <summary>
        /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
        /// </summary>
        /// <param name="scroller">The scroller that is requesting the data size</param>
        /// <returns>The number of cells</returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Integer halving drops the last picture when the count is odd.
            ImagesCount = allImages.tex.Length;
            // With promotions, adOffset must not be 2, because that divides by zero. Example: 100
            // pictures, adOffset 10 gives 50 + 50/4 + 1 = 63 rows.
            return ads_script.AdsSequence.Count == 0 ? ImagesCount / 2 : (ImagesCount / 2) + (ImagesCount / 2) / ((ads_script.adOffset / 2) - 1)+1;
        }

        /// <summary>
        /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
        /// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the 
        /// cell size will be the width.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell size</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 300f;
        }

        /// <summary>
        /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
        /// Some examples of this would be headers, footers, and other cells that are part of your list, 
        /// but not part of your data model.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <param name="cellIndex">The index of the list.  This will likely be different from the dataIndex if the scroller is looping</param>
        /// <returns>The cell for the scroller to use</returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // first, we get a cell from the scroller by passing a prefab.
            // if the scroller finds one it can recycle it will do so, otherwise
            // it will create a new cell.
            CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;
            // The name tracks the data index so reused cells stay identifiable in the hierarchy.
            cellView.name = "Cell " + dataIndex.ToString();

            // A row covers two slots, so row 0 is always a promotional row, and with adOffset 10
            // rows 0, 5, 10 and so on are too.
            tempIndex = cellIndex * 2;
            if (ads_script.AdsSequence.Count > 0)
            {
                if (tempIndex % ads_script.adOffset == 0)
                {
                    setAppData(dataIndex,cellView);
                }
                else
                {
                    LoadImages(dataIndex,cellView);
                }
            }
            else
            {
                LoadImages(dataIndex, cellView);
            }

            // return the cell to the scroller
            return cellView;
        }

        /// <summary>
        /// Recycled cells can carry a previous row's lock, tag and texture, so every one of them is
        /// set again here.
        /// </summary>
        void LoadImages(int index, CellView cell)
        {
            index = index * 2;
            // Subtracts two slots for each promotional row above this one. Example with adOffset
            // 10: data row 6 gives index 12, and 12 - 2*(1+1) = 8.
            newindex= ads_script.AdsSequence.Count == 0 ? index : index + ((index / ads_script.adOffset) + 1) * -2;
            // The first 48 pictures (indices 0 to 47) are always open. A later picture shows the
            // lock overlay unless the PlayerPrefs key "Unlocked<n>" equals 1.
            if (newindex > 47 && PlayerPrefs.GetInt("Unlocked" + newindex.ToString()) != 1)
            {
                cell.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                cell.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            // The tag is reset because this cell may have been a promotional row last time.
            cell.transform.GetChild(0).GetChild(0).gameObject.tag = "NormalCell";
            cell.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RawImage>().texture = allImages.tex[newindex];
            // The texture index is stored as the object name.
            cell.transform.GetChild(0).GetChild(0).name = newindex.ToString();


            index += 1;
            // The second slot uses the same mapping, one index higher.
            newindex = ads_script.AdsSequence.Count == 0 ? index : index + ((index / ads_script.adOffset) + 1) * -2;
            if (newindex > 47 && PlayerPrefs.GetInt("Unlocked" + newindex.ToString()) != 1)
            {
                cell.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                cell.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            cell.transform.GetChild(1).GetChild(0).gameObject.tag = "NormalCell";
            cell.transform.GetChild(1).GetChild(0).gameObject.GetComponent<RawImage>().texture = allImages.tex[newindex];
            cell.transform.GetChild(1).GetChild(0).name = newindex.ToString();
            
        }

        void setAppData(int index, CellView cell)
        {
            index = index * 2;
            // Slot indices here are the raw dataIndex*2 and dataIndex*2+1, with no promotional
            // offset applied.
            ads_script.AssignAds(cell.transform.GetChild(0).GetChild(0).gameObject, index);
            cell.transform.GetChild(0).GetChild(0).name = index.ToString();
            cell.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
            cell.transform.GetChild(0).GetChild(0).gameObject.tag = "Ad";
            // Clears the button's listeners so a click from an earlier use of this cell is not
            // triggered on the promotional slot.
            cell.Image1.GetComponent<Button>().onClick.RemoveAllListeners();

            index += 1;
            ads_script.AssignAds(cell.transform.GetChild(1).GetChild(0).gameObject, index);
            cell.transform.GetChild(1).GetChild(0).name = index.ToString();
            cell.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            cell.transform.GetChild(1).GetChild(0).gameObject.tag = "Ad";
            cell.Image2.GetComponent<Button>().onClick.RemoveAllListeners();
        }                
        #endregion
    }
}
