using UnityEngine;

[AddComponentMenu("Utilities/HudElementController")]
[ExecuteInEditMode]
public class HudElementController : MonoBehaviour
{
      //The object that the hud element is linked to
      public Transform ParentObject;
    
      //Determines how the Element is moved, according it´s relation to the parent
      //by relation to the height and/ or width of the parent
      public bool IsHeightRelative;
      public bool IsWidthRelative;
    
    
      public Vector3 ObjectRelativeOffset = Vector3.zero;
      

      public bool IsScreenAligned;
      public BorderPart AlignPosition;
    
      public Vector3 ScreenPositionOffset = Vector3.zero;

      //Offset of the Screenposition in Zdirection 
      public float ZdistanceOffset;
      /// <summary>
      /// Scaling options
      /// </summary>
      public float WidthScale = 1;
      public float HeightScale = 1;
      
      //Receive the nearestClipplane 
      public float Zdistance = 0.8f;
      
      
      //Has the child been already updated
      public bool Updated;
    
      // Use this for initialization
      void Start ()
      {
      }
    
      // Update is called once per frame
      void Update ()
      {
         
      }

      void LateUpdate ()
      {
      }
    
      public void UpdateElement ()
      {
          Zdistance = (Camera.main.nearClipPlane + ZdistanceOffset);
          if (IsScreenAligned == true) {
              transform.position = AlignToScreen ();
          } else if (ParentObject != null) {
              transform.position = PinToObject ();
          }
      }
    
      Vector3 AlignToScreen ()
      {
          Vector3 screenPos = Vector3.zero;
          switch (AlignPosition) {
              case BorderPart.LeftBottom:
                  screenPos = new Vector3 (0, 0, Zdistance);
                  break;
             case BorderPart.LeftMiddle:
                 screenPos = new Vector3 (0, 0.5f, Zdistance);
                 break;
              case BorderPart.LeftTop:
                  screenPos = new Vector3 (0, 1, Zdistance);
                  break;
              case BorderPart.TopMiddle:
                  screenPos = new Vector3 (0.5f, 1, Zdistance);
                  break;
              case BorderPart.RightTop:
                  screenPos = new Vector3 (1, 1, Zdistance);
                  break;
              case BorderPart.RightMiddle:
                  screenPos = new Vector3 (1, 0.5f, Zdistance);
                  break;
              case BorderPart.RightBottom:
                  screenPos = new Vector3 (1, 0, Zdistance);
                  break;
              case BorderPart.BottomMiddle:
                  screenPos = new Vector3 (0.5f, 0, Zdistance);
                  break;
              default:
                  break;
          }
          return Camera.main.ViewportToWorldPoint (screenPos + ScreenPositionOffset);
      }
    
      Vector3 PinToObject ()
      {
          Vector3 pinPosition = Vector3.zero;
         
          if (ParentObject.renderer != null) {
              //Get Mesh bounds
              Bounds objectBounds = ParentObject.renderer.bounds;   
              //Get the bounds "height" and "width"
              float objectWidth = objectBounds.size.x;
              float objectHeight = objectBounds.size.y;             
                         
              pinPosition = ParentObject.position;
             
              if (IsWidthRelative == true) {
                  pinPosition += ParentObject.transform.right * objectWidth * WidthScale;
              }
             
              if (IsHeightRelative == true) {
                  pinPosition += ParentObject.transform.up * objectHeight * HeightScale;
              }  
             
          }
          return pinPosition + transform.localToWorldMatrix.MultiplyVector (ObjectRelativeOffset);
      }
    
      //Position offset oft the Element to the view
      public enum BorderPart
      {
          LeftBottom,
          LeftMiddle,
          LeftTop,
          TopMiddle,
          RightTop,
          RightMiddle,
          RightBottom,
          BottomMiddle
      }
}
