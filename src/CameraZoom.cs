/*
 * Pans or pinch-zooms an orthographic camera with two-finger touches. A mode flag, switched by a
 * UI button, chooses between the two. Any two-finger gesture enables a reset button, and the reset
 * returns the camera to the position saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraZoom : MonoBehaviour
{
  [Range(50, 1000)]
  public float MoveLimit;
  private Vector3 DefaultPosition;
  private Vector3 tempPosition;
  private bool MoveMode=false;
  public Sprite move,zoom;
  private bool positionIsChanged;
  public GameObject ResetButton;


  void Start()
  {
    // Shared through GlobalValues, both as the target for MoveToDefault and as the center of the
    // pan limit.
    GlobalValues.CameraDefaultPosition=transform.position;
    tempPosition=transform.position;
  }
  void LateUpdate()
  {
    if (MoveMode)
    {

      if(Input.touchCount==2)
      {
        ResetButton.GetComponent<Button>().interactable=true;
        if(Input.GetTouch(0).phase==TouchPhase.Moved)
        {
              // The pan step is the first touch's pixel delta times orthographicSize/200. For
              // example, 10 px at size 900 moves 45 units. Each axis moves only if the new
              // |position| stays below |default| + MoveLimit; otherwise that axis stays put.
              if(Mathf.Abs(this.transform.position.x - Input.GetTouch(0).deltaPosition.x*GetComponent<Camera>().orthographicSize/200)<Mathf.Abs(GlobalValues.CameraDefaultPosition.x)+ MoveLimit)
              {
                transform.position=transform.position - new Vector3(Input.GetTouch(0).deltaPosition.x*GetComponent<Camera>().orthographicSize/200,0,0);
              }
              if(Mathf.Abs(this.transform.position.y - Input.GetTouch(0).deltaPosition.y*GetComponent<Camera>().orthographicSize/200)<Mathf.Abs(GlobalValues.CameraDefaultPosition.y)+MoveLimit)
              {
                transform.position=transform.position - new Vector3(0,Input.GetTouch(0).deltaPosition.y*GetComponent<Camera>().orthographicSize/200,0);
              }

          }

          // Clears the shared moving flag when the first finger lifts.
          if(Input.GetTouch(0).phase==TouchPhase.Ended)
          GlobalValues.is_Moving=false;
          }

      }
    else if(!MoveMode)
    {

      if(Input.touchCount == 2)
      {
        ResetButton.GetComponent<Button>().interactable=true;
        // Store both touches.
        Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);
 
        // Find the position in the previous frame of each touch.
        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
 
        // Find the magnitude of the vector (the distance) between the touches in each frame.
        float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
 
        // Find the difference in the distances between each frame.
        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
 
        // ... change the orthographic size based on the change in distance between the touches.
        GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * 10;
      
       
        // Keep the orthographic size between 90 and 900.
        GetComponent<Camera>().orthographicSize = Mathf.Clamp(GetComponent<Camera>().orthographicSize, 90f, 900f);
      }
    }
  }

  public void MoveToDefault()
  {
    transform.position=GlobalValues.CameraDefaultPosition;
    // 900 is the widest view the pinch clamp allows.
    GetComponent<Camera>().orthographicSize=900;
    ResetButton.GetComponent<Button>().interactable=false;
  }

 

  /// <summary>
  /// Flips the mode and shows the icon for the new mode on the given image: move when panning is
  /// on, zoom otherwise.
  /// </summary>
  public void ChangeMode(Image image)
  {
    if(MoveMode)
    {
      MoveMode=!MoveMode;
      image.sprite=zoom;
    }
    else
    {

    MoveMode=!MoveMode;
    image.sprite=move;
    }

  }



 }
