/*
 * Moves this transform sideways as a panel that the user can drag with touch or mouse and that
 * then slides to a stop. Start works out how many world units one screen pixel covers at the touch
 * panel's distance. DeteckScroll starts a drag only when the press hits the given layer, and
 * Update turns pointer motion into volocity. On release the motion decelerates, and the offset
 * from startPos is clamped between limitRange - panelLength and limitRange.
 */
using UnityEngine;

public class ScrollHorizontal : MonoBehaviour {	
	
    public float speed = 0.001f;
    public float panelLength = 20f;
    private Vector3 startPos = Vector3.zero;
    
    public float accelerator = 0f;
    public Camera camera;
    
    private bool isDrag = false;
    public int layer = 18;
    private float volocity = 0f;
    
    public Transform touchPanel;
    private float limitRange = 0;
    
    public float PanelLength {
        get { return panelLength;}
        set { panelLength = value;}
    }

    // Use this for initialization
    void Start () {
        volocity = 0.0f;
        accelerator = 0;
        startPos = transform.position;
        
        // Field of view is measured at the touch panel's depth so that drag speed matches the
        // panel under the finger.
        float touchPanelDistance = (touchPanel.position - camera.transform.position).magnitude;
        
        Vector3 vector1 =  camera.ScreenToWorldPoint(new Vector3(0, Screen.height/ 2, touchPanelDistance)) - camera.transform.position;
        Vector3 vector2 = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height/ 2, touchPanelDistance)) - camera.transform.position;
        
        float angle = Vector3.Angle(vector1, vector2);
        // The arc across the screen at that distance, for example 60 degrees at 10 units is about
        // 10.47 units; on a screen 1000 pixels wide, speed is then about 0.0105 units per pixel
        // and limitRange is about 5.24.
        float length = 2 * Mathf.PI * touchPanelDistance * angle / 360f;
        
        speed = length / Screen.width;
        limitRange = Screen.width * speed / 2;
	}
    
	// Update is called once per frame
	void Update () {
        DeteckScroll();
        
        Vector3 deltaTranslate = Vector3.zero;
        
        if(isDrag) {
            switch(Application.platform) {

		        case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer: {
                    if(Input.touchCount > 0) {
                        Touch touch = Input.touches[0];

                        if(touch.phase == TouchPhase.Moved) {
                            // Converts the touch movement this frame into units per second; the
                            // factor of 2 scales drag sensitivity.
                            volocity = touch.deltaPosition.x * 2f * speed/ Time.deltaTime;
                        }
                    }
                    break;
                }
                default: {
                    // Mouse X is an axis delta rather than pixels, so it uses its own factor of 8.
                    volocity = Input.GetAxis("Mouse X") * 8f * speed / Time.deltaTime; 
                    break;
                }
            }
            
            // The slide-down deceleration is off while the user is still dragging.
            accelerator = 0f;
        }
        
        
        // Constant-acceleration step: v·dt + a·dt²/2.
        deltaTranslate.x = volocity * Time.deltaTime + accelerator * Time.deltaTime * Time.deltaTime / 2f;
        
        // Kiem Tra GIoi Han
        if(volocity > 0) {
            // Moving right stops when the offset would pass limitRange, and moving left stops when
            // offset + panelLength would drop below limitRange. With panelLength 20 and limitRange
            // 5.24, the offset stays within -14.76 to 5.24.
            if((transform.position + deltaTranslate).x - startPos.x > limitRange) {
                    transform.position = startPos + new Vector3(limitRange, 0, 0);
                    volocity = 0;
                    accelerator = 0;
                
                // Skips the Translate, because the position has already been set to the bound.
                goto cal_vol;
            }
        }
        else
        {
            if(volocity < 0) {
                if((transform.position + deltaTranslate).x + panelLength - startPos.x < limitRange) {
                        transform.position = startPos + new Vector3(limitRange - panelLength, 0, 0);
                        volocity = 0;
                        accelerator = 0;
                    goto cal_vol;
                }
            }
        }
        
        transform.Translate(deltaTranslate);
        
        cal_vol:
        volocity += accelerator * Time.deltaTime;

        // Once the velocity has crossed zero it has the same sign as the deceleration, so both are
        // zeroed to stop the panel rather than let it reverse.
        if(volocity * accelerator > 0) {
            volocity = 0;
            accelerator = 0;
        }
    }
    
    void DeteckScroll () {
        
        // Xac dinh xem co trong listPanel hay khong
        if(Input.GetMouseButtonDown(0)) {
            RaycastHit rcHit;

            Vector3 mousePos = Utility.GetMousePosition();
            // A drag starts only on a press that hits a collider on the layer index in `layer`
            // within 100 units of the main camera.
            int layerMask = 1 << layer;
            Ray ray = Camera.main.ScreenPointToRay(mousePos);
            
            if(Physics.Raycast(ray, out rcHit, 100f, layerMask)) {
                isDrag = true;
            }
            else {
                isDrag = false;
            }
        }
        else
        if(Input.GetMouseButtonUp(0)) {
            
            if(isDrag) {
                if(volocity != 0) {
                    // Release speed is capped at 4 units per second. The deceleration of -2v then
                    // stops the panel in 0.5 s; for example, v = 4 gives a = -8 and a slide of 1
                    // unit.
                    volocity = Mathf.Sign(volocity) * Mathf.Min(4f, Mathf.Abs(volocity));

                }
                
                accelerator = -2f * volocity;
            }
            isDrag = false;
        }
    }
}
