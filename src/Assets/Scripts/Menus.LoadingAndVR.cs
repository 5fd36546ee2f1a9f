using System.Collections;
using UnityEngine;

public partial class Menus : MonoBehaviour {
public virtual void LateUpdate (){
		if (IsVR){ //alignment
			if (Input.anyKeyDown)
				Screen.lockCursor = true;
            float Distance=2.0f/Settings.Scale;
			GUI3D.SetActive(true);
			GUICamera.SetActive(false);
			OVRCameraController.transform.position = this.transform.position;
			GUI3D.transform.position = this.transform.position;
			this.transform.rotation = (OVRCameraLeft.rotation);  //camera direction
			for (var Counter=0;Counter<GUITextures.Length;Counter++){ //textures (buttons, HUD images)
				if (GUITextureParents[Counter].active && GUITextures[Counter].gameObject.activeInHierarchy){
					if (!GUITextures3D[Counter].active){
						GUITextures3D[Counter].SetActive(true); //required
					}
					var InsetCalc=GUITextures[Counter].pixelInset;
					GUITextures3D[Counter].transform.localPosition=(new Vector3(InsetCalc.x,InsetCalc.y,0)+new Vector3(InsetCalc.width,InsetCalc.height,0)*0.5f)*0.001f*Distance+new Vector3(0,0,VRMenuDistance-GUITextures[Counter].transform.localPosition.z/20000);
					var RendererCheck=(Renderer)GUITextures3D[Counter].GetComponent(typeof(Renderer));
					if (GUITextures[Counter].enabled){
						if (!RendererCheck.enabled){ //first frame active
							RendererCheck.enabled=true; //required to make material attribute changes
						}
						RendererCheck.sharedMaterial.mainTexture=GUITextures[Counter].texture;				
						RendererCheck.sharedMaterial.color=GUITextures[Counter].color;
						var ColValue=RendererCheck.sharedMaterial.color.a*2.0f; //force bright
						var ColorCheck=RendererCheck.sharedMaterial.color;
						ColorCheck.a=ColValue;
						RendererCheck.sharedMaterial.color=ColorCheck;
					} else {
						if (RendererCheck.enabled){//first frame inactive
							RendererCheck.enabled=false;
						}
					}
					if (RendererCheck.sharedMaterial.mainTexture==DarkTexture||RendererCheck.sharedMaterial.mainTexture==LightTexture){ //crosshair
						GUITextures3D[Counter].transform.localScale=Vector3.one*2.0f; //not from pixel inset
					} else {
						GUITextures3D[Counter].transform.localScale=new Vector3(GUITextures[Counter].pixelInset.width,GUITextures[Counter].pixelInset.height,1)*0.001f*Distance; //from pixel inset
					}
					if (RendererCheck.sharedMaterial.mainTexture==null){
						RendererCheck.enabled=false;
					}
				} else {
					if (GUITextures3D[Counter].active){
						GUITextures3D[Counter].SetActive(false); //required
					}
				}
			}
			for (var Counter=0;Counter<GUITexts.Length;Counter++){ //text
				if (GUITextParents[Counter].active && GUITexts[Counter].gameObject.activeInHierarchy && GUITexts[Counter].enabled){
					if (!GUITexts3D[Counter].active){
						GUITexts3D[Counter].SetActive(true); //required
					}
					var ColValue=GUITexts[Counter].material.color;
					((Renderer)GUITexts3D[Counter].GetComponent(typeof(Renderer))).sharedMaterial.color=ColValue;
					GUITextsMeshes3D[Counter].lineSpacing=GUITexts[Counter].lineSpacing;
					GUITextsMeshes3D[Counter].text=GUITexts[Counter].text;
					GUITexts3D[Counter].transform.localPosition=new Vector3(GUITexts[Counter].pixelOffset.x,GUITexts[Counter].pixelOffset.y,0)*0.001f*Distance+new Vector3(0,0,VRMenuDistance-GUITexts[Counter].transform.localPosition.z/20000);
					GUITextsMeshes3D[Counter].fontSize=GUITexts[Counter].fontSize;
					GUITexts3D[Counter].transform.localScale=Vector3.one*0.01f*Distance;
				} else {
					if (GUITexts3D[Counter].active){
						GUITexts3D[Counter].SetActive(false); //required
					}
				}
			}
			if (FadeTexture.enabled){ //fade in vr
				((Renderer)VRFade.GetComponent(typeof(Renderer))).enabled=true;
				VRFade.transform.localScale=Vector3.one*2f;
				VRFade.transform.rotation=this.transform.rotation;
				VRFade.transform.localPosition=new Vector3(0,0,VRMenuDistance-FadeTexture.transform.localPosition.z/20000); //put negative z to move it forwards
				((Renderer)VRFade.GetComponent(typeof(Renderer))).sharedMaterial.color=FadeTexture.color;
				var ColValue=((Renderer)VRFade.GetComponent(typeof(Renderer))).sharedMaterial.color.a*2.0f; //force bright
				var FadeColor=((Renderer)VRFade.GetComponent(typeof(Renderer))).sharedMaterial.color;
				FadeColor.a=ColValue;
				((Renderer)VRFade.GetComponent(typeof(Renderer))).sharedMaterial.color=FadeColor;
			} else {
				((Renderer)VRFade.GetComponent(typeof(Renderer))).enabled=false;
			}
			var LaserCast=false;
			var GunsCast=false;
            var ControllerRay=new Ray((OVRCameraLeft.position+OVRCameraRight.position)/2, OVRCameraLeft.transform.forward);
            if (GunsModulePresent && !VRDot.activeInHierarchy && GunsCrosshairH1.enabled && GunsCrosshairH1.gameObject.activeInHierarchy && IsController && VRGamepadAiming){
                ControllerRay=new Ray((OVRCameraLeft.position+OVRCameraRight.position)/2, VRCrosshairParent.transform.forward);
            }
			var ControllerHit = new RaycastHit();
			var RayLength=Mathf.Infinity;
			if (UseVRDot){
				RayLength=12.0f; //fixed length for gaze pointer
			}
			if (Physics.Raycast(ControllerRay, out ControllerHit, RayLength)){ //whether looking at a 3d object for vrdot crosshair
				if (ControllerHit.collider.gameObject.layer==7){ //button
					GunsCast=true;
				} else {
					LaserCast=true;
				}
			}
			if (UseVRDot || GunsCast){ //crosshair enabling and disabling
				VRCrosshairParent.SetActive(false);
				VRDot.SetActive(true);
				VRDot.transform.localScale=new Vector3(4*Settings.Scale,4*Settings.Scale,1f)*0.001f*Distance;
				VRDot.transform.position=(OVRCameraLeft.position+OVRCameraRight.position)/2;
				VRDot.transform.rotation=this.transform.rotation;
				if (!GunsCast){ //was conflicting with midway through convo detection
					VRDot.transform.Translate(new Vector3(0,0,VRMenuDistance)); //important to do transform along localPosition after
					for (var Counter2=0;Counter2<30;Counter2++){ //sliding forward a bit at a time until crosshair is in between the 2 things of the frontmost layer
						if (VRDot.transform.position.z<this.transform.position.z+VRMenuDistance){
							VRDot.transform.Translate(0,0,0.01f);
						}
					}
				} else {
					VRDot.transform.position=ControllerHit.point; //for synchrony when object has been hit
				}
				if (GunsCast){
					LitButton=ControllerHit.collider.gameObject;
					for (var Counter=0;Counter<GUITextures3D.Length;Counter++){ //textures (buttons, HUD images)
						if (GUITextures3D[Counter]==LitButton){
							HighlightButton(GUITextures[Counter].gameObject);
						}
					}
				} else {
					LitButton=null;
				}
			} else { //hide crosshair
				VRDot.SetActive(false);				
				LitButton=null;
			}
			if (GunsModulePresent && !VRDot.activeInHierarchy){ //vr gun crosshair
				if (GunsCrosshairH1.enabled && GunsCrosshairH1.gameObject.activeInHierarchy){ //on and off
					var vrlaserdistance= Vector3.Distance(this.transform.position,ControllerHit.point);
					VRCrosshairParent.SetActive(true);
					if (!IsController || !VRGamepadAiming){
						VRCrosshairParent.transform.rotation=this.transform.rotation;
						if (LaserCast){
							VRCrosshairParent.transform.position=ControllerHit.point;
							VRCrosshairParent.transform.localScale=Vector3.one*vrlaserdistance; //scales with distance so it appears a fixed size
							var PositionH1=VRCrosshairH1.transform.localPosition; PositionH1.z=0; VRCrosshairH1.transform.localPosition=PositionH1; //it will float in front otherwise //have to apply position here otherwise it just doesn't work
							var PositionH2=VRCrosshairH2.transform.localPosition; PositionH2.z=0; VRCrosshairH2.transform.localPosition=PositionH2;
							var PositionV1=VRCrosshairV1.transform.localPosition; PositionV1.z=0; VRCrosshairV1.transform.localPosition=PositionV1;
							var PositionV2=VRCrosshairV2.transform.localPosition; PositionV2.z=0; VRCrosshairV2.transform.localPosition=PositionV2;
							VRCrosshairH1.transform.localScale=2f*VRCrosshairH1.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							VRCrosshairH2.transform.localScale=2f*VRCrosshairH2.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							VRCrosshairV1.transform.localScale=2f*VRCrosshairV1.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							VRCrosshairV2.transform.localScale=2f*VRCrosshairV2.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							((Renderer)VRCrosshairH1.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairH;
							((Renderer)VRCrosshairH2.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairH;
							((Renderer)VRCrosshairV1.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairV;
							((Renderer)VRCrosshairV2.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairV;
						}
					} else { //gamepad
						VRCrosshairParent.transform.localPosition=Vector3.zero;//position of headset
						VRCrosshairParent.transform.rotation=this.transform.rotation; //vr stuff
						VRCrosshairParent.transform.rotation=Quaternion.RotateTowards(this.transform.rotation,CrosshairRotationLastFrame,31);//at 16 you'd flip over vertically about 60% of the way seconds until its 90 degrees away from the camera. this value is determined by how much input needed setting it to 31 means you'd have to hold it down in only just above the horizontal to fully finish the curve added to crosshairrotation on lookat by the end of its rotation downwards, as a throttle for movement speed
						var GamepadRay=new Ray((OVRCameraLeft.position+OVRCameraRight.position)/2,VRCrosshairParent.transform.forward);
						var GamepadHit=new RaycastHit();
						if (Physics.Raycast(GamepadRay, out GamepadHit, Mathf.Infinity) && GamepadHit.collider.gameObject.layer!=7){
							//needed for smoothest movement towards and away from distant objects. 3d object distance - occasional aiming failure
							vrlaserdistance=Vector3.Distance(this.transform.position,GamepadHit.point);
							VRCrosshairParent.transform.localScale=Vector3.one*vrlaserdistance; //scales with distance so it appears a fixed size
							var PositionH1=VRCrosshairH1.transform.localPosition; PositionH1.z=0; VRCrosshairH1.transform.localPosition=PositionH1;
							var PositionH2=VRCrosshairH2.transform.localPosition; PositionH2.z=0; VRCrosshairH2.transform.localPosition=PositionH2;
							var PositionV1=VRCrosshairV1.transform.localPosition; PositionV1.z=0; VRCrosshairV1.transform.localPosition=PositionV1;
							var PositionV2=VRCrosshairV2.transform.localPosition; PositionV2.z=0; VRCrosshairV2.transform.localPosition=PositionV2;
							VRCrosshairH1.transform.position=VRCrosshairH1.transform.position+(GamepadHit.point-this.transform.position); //apply position here otherwise its just not there
							VRCrosshairH2.transform.position=VRCrosshairH2.transform.position+(GamepadHit.point-this.transform.position);
							VRCrosshairV1.transform.position=VRCrosshairV1.transform.position+(GamepadHit.point-this.transform.position);
							VRCrosshairV2.transform.position=VRCrosshairV2.transform.position+(GamepadHit.point-this.transform.position);
							VRCrosshairH1.transform.localScale=2f*VRCrosshairH1.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							VRCrosshairH2.transform.localScale=2f*VRCrosshairH2.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							VRCrosshairV1.transform.localScale=2f*VRCrosshairV1.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							VRCrosshairV2.transform.localScale=2f*VRCrosshairV2.transform.localScale/Mathf.Pow(vrlaserdistance,0.2f);
							((Renderer)VRCrosshairH1.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairH;
							((Renderer)VRCrosshairH2.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairH;
							((Renderer)VRCrosshairV1.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairV;
							((Renderer)VRCrosshairV2.GetComponent(typeof(Renderer))).sharedMaterial.mainTexture=VRCrosshairV;
						}
						var HorFlip=1;
						if (ControllerAxis(3)<0){
							HorFlip=-1;
						}
						var VerFlip=1;
						if (ControllerAxis(2)<0){
							VerFlip=-1;
						}
						CrosshairRotationLastFrame=VRCrosshairParent.transform.rotation*Quaternion.Euler(new Vector3(Mathf.Pow(ControllerAxis(3),2) * HorFlip * 0.7f,Mathf.Pow(ControllerAxis(2),2) * VerFlip * 0.7f, 0));
						if (GamepadHit.collider) VRCrosshairParent.transform.LookAt(GamepadHit.point,this.transform.up); //aimed at nothing: keeps the aimed direction
					}
				}
				VRPointFont1.transform.position=VRPointFontPosition1;
				VRPointFontShadow1.transform.position=VRPointFontPosition1;
				VRPointFont2.transform.position=VRPointFontPosition2;
				VRPointFontShadow2.transform.position=VRPointFontPosition2;
				VRPointFontPosition1.y=VRPointFontPosition1.y+Time.deltaTime*3.5f; //position of origin of text translucidity animation is above crosshair
				VRPointFontPosition2.y=VRPointFontPosition2.y+Time.deltaTime*3.5f;
				VRPointFont1.transform.localScale=Vector3.one*Vector3.Distance(this.transform.position,VRPointFontPosition1)*0.01f*Distance; //scales with distance so it appears a fixed size
				VRPointFontShadow1.transform.localScale=Vector3.one*Vector3.Distance(this.transform.position,VRPointFontPosition1)*0.01f*Distance; //scales with distance so it appears a fixed size
				VRPointFont2.transform.localScale=Vector3.one*Vector3.Distance(this.transform.position,VRPointFontPosition2)*0.01f*Distance; //scales with distance so it appears a fixed size
				VRPointFontShadow2.transform.localScale=Vector3.one*Vector3.Distance(this.transform.position,VRPointFontPosition2)*0.01f*Distance; //scales with distance so it appears a fixed size
				if (VRGunsReloadShoot.gameObject.activeInHierarchy){ //cueball making object
					VRGunsReloadShoot.transform.position=ControllerHit.point;
					VRGunsReloadShoot.transform.rotation=this.transform.rotation;
					VRGunsReloadShoot.transform.localScale=1.3f*VRGunsReloadShoot.transform.localScale*Mathf.Pow(Vector3.Distance(this.transform.position,ControllerHit.point),1.0f);
				} else if (VRGunsReloadLookDown.gameObject.activeInHierarchy){ //circle making object
					VRGunsReloadLookDown.transform.position=ControllerHit.point;
					VRGunsReloadLookDown.transform.rotation=this.transform.rotation;
					VRGunsReloadLookDown.transform.localScale=1.3f*VRGunsReloadLookDown.transform.localScale*Mathf.Pow(Vector3.Distance(this.transform.position,ControllerHit.point),1.0f);
				}
			}
	  }
}
public virtual void InitializeLoading (){	
	if (MenuParentExists("Loading")){
			if (NewUI!=null){
				LoadingMenu=NewUI.transform.Find("Loading").gameObject;
				LoadingAnimation=(Animation)LoadingMenu.GetComponent("Animation");
				LoadingTextUI=(UnityEngine.UI.Text)LoadingMenu.transform.Find("LoadingText").gameObject.GetComponent(typeof(UnityEngine.UI.Text));
				LoadingMatchTextUI=(UnityEngine.UI.Text)LoadingMenu.transform.Find("LoadingMatchText").gameObject.GetComponent(typeof(UnityEngine.UI.Text));
				LoadingButton=(UnityEngine.UI.Button)LoadingMenu.GetComponent(typeof(UnityEngine.UI.Button));
				LoadingImage=(UnityEngine.UI.Image)LoadingMenu.GetComponent(typeof(UnityEngine.UI.Image));
			} else {
				LoadingMenu=Get("Loading").gameObject;
		      	LoadingWheel=(GUITexture)Get("LoadingWheel").GetComponent(typeof(GUITexture));
		      	LoadingText=(GUIText)Get("LoadingText").GetComponent(typeof(GUIText));
		      	LoadingMatchText=(GUIText)Get("LoadingMatchText").GetComponent(typeof(GUIText));
		      	LoadingExitButton=GUI.transform.Find("Loading").transform.Find("EXIT").gameObject;
		      	LoadingDarkButton=GUI.transform.Find("Loading").transform.Find("DARK").gameObject;
			}
	}
}
public virtual void Loading(string TheText){
  if (NewUI!=null){
  		LoadingButton.interactable=false;
  		LoadingImage.enabled=false;
  		LoadingTextUI.text=TheText.ToUpper();
      	LoadingMatchTextUI.text=string.Empty;
  } else {
	  	LoadingExitButton.SetActive(false);
	  	LoadingDarkButton.SetActive(false);
	    LoadingText.text=TheText.ToUpper();
	    LoadingMatchText.text=string.Empty;
   }
   StartCoroutine(CycleWheel());
}
public virtual void LoadingDark(string TheText){
  if (NewUI!=null){
  		LoadingButton.interactable=false;
  		LoadingImage.enabled=true;
  		LoadingTextUI.text=TheText.ToUpper();
      	LoadingMatchTextUI.text=string.Empty;
  } else {
	  	LoadingExitButton.SetActive(false);
	  	LoadingDarkButton.SetActive(true);
	    LoadingText.text=TheText.ToUpper();
	    LoadingMatchText.text=string.Empty;
   }
   StartCoroutine(CycleWheel());
}
public virtual void LoadingExit(string TheText){
  if (NewUI!=null){
  		LoadingButton.interactable=true;
  		LoadingImage.enabled=true;
  		LoadingTextUI.text=TheText.ToUpper();
      	LoadingMatchTextUI.text=string.Empty;
  } else {
	  	LoadingExitButton.SetActive(true);
	  	LoadingDarkButton.SetActive(false);
	    LoadingText.text=TheText.ToUpper();
	    LoadingMatchText.text=string.Empty;
   }
   StartCoroutine(CycleWheel());
}
public virtual void LoadingExit(string TheText, string MatchText){
  if (NewUI!=null){
  		LoadingButton.interactable=true;
  		LoadingImage.enabled=true;
  		LoadingTextUI.text=TheText.ToUpper();
      	LoadingMatchTextUI.text=MatchText.ToUpper();
  } else {
  LoadingExitButton.SetActive(true);
  LoadingDarkButton.SetActive(false);
  LoadingText.text=TheText.ToUpper();
  LoadingMatchText.text=MatchText.ToUpper();
  }
  StartCoroutine(CycleWheel());
}
public virtual void LoadingMatchTextSet(string TheText){
	if (NewUI!=null){
	    LoadingMatchTextUI.text=TheText;
	} else {
		LoadingMatchText.text=TheText;
	}
}
public virtual IEnumerator CycleWheel (){
  LoadingMenu.SetActive(true);
	if (NewUI!=null && LoadingAnimation!=null){ //needs to be reactivated after being a dot for the first time since the level started
		LoadingAnimation.Play();
	}
  var Counter=0.0f;
  while (LoadingMenu.activeInHierarchy){
    Counter+=Time.deltaTime*4.0f;
    var ColValue=0.5f+Mathf.Sin(Counter)*0.25f;
    if (NewUI!=null){
    	LoadingTextUI.color = new Color(ColValue,ColValue,ColValue,1);
    	LoadingMatchTextUI.color=LoadingTextUI.color;
    } else {
    	LoadingWheel.color = new Color(ColValue,ColValue,ColValue,0.5f);
    	LoadingText.material.color = new Color(ColValue+0.3f,ColValue+0.3f,ColValue+0.3f,0.75f);
    	LoadingMatchText.material.color=LoadingText.material.color;
    }
    yield return null;
  }
}
public virtual void InitializePopup (){
	if (NewUI!=null){
		      PopupMenu=NewUI.transform.Find("Popup").gameObject;
		      PopupAnimation=(Animation)PopupMenu.GetComponent(typeof(Animation));
		      PopupButton1=(UnityEngine.UI.Button)PopupMenu.transform.Find("PopupButtons/PopupTwo1").gameObject.GetComponent(typeof(UnityEngine.UI.Button));
		      PopupButton2=(UnityEngine.UI.Button)PopupMenu.transform.Find("PopupButtons/PopupTwo2").gameObject.GetComponent(typeof(UnityEngine.UI.Button));
		      PopupButton1Text=(UnityEngine.UI.Text)PopupMenu.transform.Find("PopupButtons/PopupTwo1/PopupButton1Text").gameObject.GetComponent(typeof(UnityEngine.UI.Text));
		      PopupButton2Text=(UnityEngine.UI.Text)PopupMenu.transform.Find("PopupButtons/PopupTwo2/PopupButton2Text").gameObject.GetComponent(typeof(UnityEngine.UI.Text));
		      PopupExitButton=(UnityEngine.UI.Button)PopupMenu.GetComponent(typeof(UnityEngine.UI.Button));
		      PopupButtonIcon=(UnityEngine.UI.Image)PopupMenu.transform.Find("PopupButtons/PopupTwo1/PopupButtonIcon").gameObject.GetComponent(typeof(UnityEngine.UI.Image));
		      PopupUIText=(UnityEngine.UI.Text)PopupMenu.transform.Find("PopupImage/PopupText").gameObject.GetComponent(typeof(UnityEngine.UI.Text));
		      var PopupUIHeadTextHolder=PopupMenu.transform.Find("PopupImage/PopupHeadText"); //exception because not all themes will have one
		      if (PopupUIHeadTextHolder!=null){
		      	PopupUIHeadText=(UnityEngine.UI.Text)PopupUIHeadTextHolder.gameObject.GetComponent(typeof(UnityEngine.UI.Text));
		      }
	} else {
		      PopupImage=(GUITexture)Get("PopupImage").GetComponent(typeof(GUITexture));
			  PopupHeadText=(GUIText)Get("PopupHeadText").GetComponent(typeof(GUIText));
		      PopupText=(GUIText)Get("PopupText").GetComponent(typeof(GUIText));
		      Popup1Text=(GUIText)Get("Popup1Text").GetComponent(typeof(GUIText));
		      PopupTwo1Text=(GUIText)Get("PopupTwo1Text").GetComponent(typeof(GUIText));
		      PopupTwo2Text=(GUIText)Get("PopupTwo2Text").GetComponent(typeof(GUIText));
		      var PopupMenuCheck=GUI.transform.Find("Popup");
		      if (PopupMenuCheck && PopupMenuCheck.transform.Find("PopupShare")){ //expection for scenario mode, open up for user made themes
		      	PopupShareHolder=PopupMenuCheck.transform.Find("PopupShare").gameObject;
		      }
	}
}
public virtual void Popup(string TheText){
	Popup (string.Empty, TheText, () => {}, 0);
}
public virtual void Popup(string TheText, System.Action Callback){
	Popup (string.Empty, TheText, Callback, 0);
}
public virtual void Popup(string TheHead, string TheText){
  if (NewUI!=null){
  	Popup(TheHead,TheText,() => {},0);
  } else {
  	PopupType=0;
    ShoRec ("PopupZero");
    ShowPopup(TheHead, TheText, string.Empty, false);
  }
}
public virtual void Popup(string TheText, float Delay){
	Popup (string.Empty, TheText, Delay);
}
public virtual void Popup(string TheText, System.Action Callback, float Delay){
	Popup (string.Empty, TheText, Callback, Delay);
}
public virtual void Popup(string TheHead, string TheText, float Delay){
	Popup (TheHead, TheText, () => {}, Delay);
}
//The scene's menus
public GameObject GUI;
public static GameObject NewUI;

//Loading overlay
public GameObject LoadingMenu;
public Animation LoadingAnimation;
public UnityEngine.UI.Text LoadingTextUI;
public UnityEngine.UI.Text LoadingMatchTextUI;
public UnityEngine.UI.Button LoadingButton;
public UnityEngine.UI.Image LoadingImage;
public GUITexture LoadingWheel;
public GUIText LoadingText;
public GUIText LoadingMatchText;
public GameObject LoadingExitButton;
public GameObject LoadingDarkButton;

//Popups
public GameObject PopupMenu;
public Animation PopupAnimation;
public UnityEngine.UI.Button PopupButton1;
public UnityEngine.UI.Button PopupButton2;
public UnityEngine.UI.Text PopupButton1Text;
public UnityEngine.UI.Text PopupButton2Text;
public UnityEngine.UI.Button PopupExitButton;
public UnityEngine.UI.Image PopupButtonIcon;
public UnityEngine.UI.Text PopupUIText;
public UnityEngine.UI.Text PopupUIHeadText;
public GUITexture PopupImage;
public GUIText PopupHeadText;
public GUIText PopupText;
public GUIText Popup1Text;
public GUIText PopupTwo1Text;
public GUIText PopupTwo2Text;
public GameObject PopupShareHolder;
public int PopupBreakLength = 30;

//VR: set by the scene
public GameObject OVRCameraController;
public Transform OVRCameraLeft;
public Transform OVRCameraRight;
public GameObject GUI3D;
public GameObject GUICamera;
public GameObject VRDot;
public GameObject VRCrosshairParent;
public GameObject VRCrosshairH1;
public GameObject VRCrosshairH2;
public GameObject VRCrosshairV1;
public GameObject VRCrosshairV2;
public Texture VRCrosshairH;
public Texture VRCrosshairV;
public GameObject VRPointFont1;
public GameObject VRPointFont2;
public GameObject VRPointFontShadow1;
public GameObject VRPointFontShadow2;
public Vector3 VRPointFontPosition1;
public Vector3 VRPointFontPosition2;
public Transform VRGunsReloadShoot;
public Transform VRGunsReloadLookDown;
public float VRMenuDistance = 1;
public bool UseVRDot;
public bool GunsModulePresent;
public bool VRGamepadAiming;
public GUITexture GunsCrosshairH1;

//VR: the menu mirrored in 3D
public Quaternion CrosshairRotationLastFrame = Quaternion.identity;
public GameObject LitButton;
public GUITexture[] GUITextures = new GUITexture[0];
public GameObject[] GUITextureParents = new GameObject[0];
public GameObject[] GUITextures3D = new GameObject[0];
public GUIText[] GUITexts = new GUIText[0];
public GameObject[] GUITextParents = new GameObject[0];
public GameObject[] GUITexts3D = new GameObject[0];
public TextMesh[] GUITextsMeshes3D = new TextMesh[0];

//A twin in front of the VR camera for each GUI texture and text: a quad that the gaze hits, or a text mesh
public virtual void VRSetup (){
	GUITextures=System.Array.ConvertAll(GUI.GetComponentsInChildren(typeof(GUITexture),true),Each=>(GUITexture)Each);
	GUITextureParents=new GameObject[GUITextures.Length];
	GUITextures3D=new GameObject[GUITextures.Length];
	for (var Counter=0;Counter<GUITextures.Length;Counter++){
		GUITextureParents[Counter]=GUITextures[Counter].transform.parent.gameObject;
		GUITextures3D[Counter]=new GameObject(GUITextures[Counter].name+"3D");
		GUITextures3D[Counter].AddComponent(typeof(MeshRenderer));
		GUITextures3D[Counter].AddComponent(typeof(BoxCollider));
		if (System.Array.IndexOf(Buttons,GUITextures[Counter].gameObject)>=0) GUITextures3D[Counter].layer=7;
		GUITextures3D[Counter].transform.parent=GUI3D.transform;
	}
	GUITexts=System.Array.ConvertAll(GUI.GetComponentsInChildren(typeof(GUIText),true),Each=>(GUIText)Each);
	GUITextParents=new GameObject[GUITexts.Length];
	GUITexts3D=new GameObject[GUITexts.Length];
	GUITextsMeshes3D=new TextMesh[GUITexts.Length];
	for (var Counter=0;Counter<GUITexts.Length;Counter++){
		GUITextParents[Counter]=GUITexts[Counter].transform.parent.gameObject;
		GUITexts3D[Counter]=new GameObject(GUITexts[Counter].name+"3D");
		GUITextsMeshes3D[Counter]=(TextMesh)GUITexts3D[Counter].AddComponent(typeof(TextMesh));
		GUITexts3D[Counter].AddComponent(typeof(MeshRenderer));
		GUITexts3D[Counter].transform.parent=GUI3D.transform;
	}
}

//The menu object of that name, at any depth
public virtual Transform Get(string Name){
	return Get(NewUI!=null ? NewUI.transform : GUI.transform, Name);
}
public static Transform Get(Transform Parent, string Name){
	foreach (Transform Child in Parent){
		if (Child.name==Name) return Child;
		var Found=Get(Child,Name);
		if (Found!=null) return Found;
	}
	return null;
}
public virtual bool MenuParentExists(string Name){
	return Get(Name)!=null;
}
//Show a menu: it and its own images and texts (its sub-menus keep their state)
public virtual void Sho(string Name){
	var TheMenu=Get(Name);
	TheMenu.gameObject.SetActive(true);
	foreach (Transform Child in TheMenu)
		if (Child.GetComponent(typeof(GUITexture))!=null || Child.GetComponent(typeof(GUIText))!=null)
			Child.gameObject.SetActive(true);
}
public virtual void Hid(string Name){
	Get(Name).gameObject.SetActive(false);
}
public virtual void ShoRec(string Name){
	SetRec(Get(Name),true);
}
public virtual void HidRec(string Name){
	SetRec(Get(Name),false);
}
public static void SetRec(Transform Menu, bool Active){
	Menu.gameObject.SetActive(Active);
	foreach (Transform Child in Menu) SetRec(Child,Active);
}
//Break the text at spaces so that no line is longer than Length
public static string BreakText(string TheText, int Length){
	var Lines=string.Empty;
	var Line=string.Empty;
	foreach (var Word in TheText.Split(' ')){
		if (Line!=string.Empty && Line.Length+1+Word.Length>Length){
			Lines+=Line+"\n";
			Line=Word;
		} else Line=Line==string.Empty ? Word : Line+" "+Word;
	}
	return Lines+Line;
}
}
