using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using Unibill;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityScript.Lang;

public partial class Menus : MonoBehaviour
{
	public virtual void Popup ( string TheHead ,   string TheText ,   SimpleCallback Callback ,   float Delay  )
	{
		PopupSingleState Closure = new PopupSingleState();

		Closure.Callback = Callback;
		PopupButtonIcon.gameObject.SetActive(false);
		PopupExitButton.onClick.RemoveAllListeners();
		if(Closure.Callback != null)
		{
			PopupExitButton.onClick.AddListener(new UnityAction(new PopupSingleExit(Closure).Invoke));
		}
		PopupSingleCallback = Closure.Callback;
		if(PopupAnimation != null)
		{
			PopupAnimation.Play();
		}
		PopupMenu.SetActive(true);
		PopupButton1.gameObject.SetActive(false);
		PopupButton2.gameObject.SetActive(false);
		StopCoroutine("PopupExitDelaySingle");
		StartCoroutine("PopupExitDelaySingle",Delay);
		if(PopupUIHeadText!=null)
		{
			PopupUIHeadText.text = TheHead;
			PopupUIText.text = TheText;
		}
		else
		{
			if(TheHead!=string.Empty)
			{
				PopupUIText.text = TheHead+". "+TheText;
			}
			else
			{
				PopupUIText.text = TheText;
			}
		}
	}

	public IEnumerator PopupExitDelaySingle( float Delay  ) 
	{
		PopupExitButton.interactable=false;
		yield return new WaitForSeconds(Delay);
		PopupExitButton.interactable=true;
	}

	public virtual void Popup(  string TheText,  Callback Callback  )
	{
	    Popup(string.Empty,TheText,Loc.L("Yes").ToUpper(),Loc.L("No").ToUpper(),Callback,0);
	}

	public virtual void Popup(  string TheText,  Callback Callback,  float Delay  )
	{
	    Popup(string.Empty,TheText,Loc.L("Yes").ToUpper(),Loc.L("No").ToUpper(),Callback,Delay);
	}

	public virtual void Popup(  string TheHead,  string TheText,  Callback Callback  ) 
	{
	    Popup(TheHead,TheText,Loc.L("Yes").ToUpper(),Loc.L("No").ToUpper(),Callback,0);
	}

	public virtual void Popup(  string TheHead,  string TheText,  Callback Callback,  float Delay  ) 
	{
	    Popup(TheHead,TheText,Loc.L("Yes").ToUpper(),Loc.L("No").ToUpper(),Callback,Delay);
	}

	public virtual void Popup(  string TheText,  string Button0,  string Button1,  Callback Callback  ) 
	{
	    Popup(string.Empty,TheText,Button0,Button1,Callback,0);
	}

	public virtual void Popup(  string TheText,  string Button0,  string Button1,  Callback Callback,  float Delay  ) 
	{
	    Popup(string.Empty,TheText,Button0,Button1,Callback,Delay);
	}

	public virtual void Popup(  string TheHead,  string TheText,  string Button0,  string Button1,  Callback Callback  ) 
	{
	    Popup(TheHead,TheText,Button0,Button1,null,Callback,0);
	}

	public virtual void Popup(  string TheHead,  string TheText,  string Button0,  string Button1,  Callback Callback,  float Delay  ) 
	{
	    Popup(TheHead,TheText,Button0,Button1,null,Callback,Delay);
	}

	public virtual void Popup(  string TheHead,  string TheText,  string Button0,  string Button1,  Sprite Img,  Callback Callback  ) 
	{
	    Popup(TheHead,TheText,Button0,Button1,Img,Callback,0);
	}

	public virtual void Popup(  string TheHead,  string TheText,  string Button0,  string Button1,  Sprite Img,  Callback Callback,  float Delay  ) 
	{
		PopupChoiceState Closure = new PopupChoiceState();

		Closure.Callback = Callback;
		if(NewUI != null)
		{
			if(Img==null)
			{
				PopupButtonIcon.gameObject.SetActive(false);
			}
			else
			{
				PopupButtonIcon.gameObject.SetActive(true);
				PopupButtonIcon.sprite=Img;
			}
			PopupButton1.onClick.RemoveAllListeners();
			PopupButton2.onClick.RemoveAllListeners();
			if(Closure.Callback != null)
			{
				PopupButton1.onClick.AddListener(new UnityAction(new PopupChoiceYes(Closure,this).Invoke));
				PopupButton2.onClick.AddListener(new UnityAction(new PopupChoiceNo(Closure,this).Invoke));
			}
			if(PopupAnimation!=null)
			{
				PopupAnimation.Play();
			}
			PopupMenu.SetActive(true);
			PopupExitButton.interactable=false;
			StopCoroutine("PopupExitDelaySingle");
			PopupButton1.gameObject.SetActive(true);
			PopupButton2.gameObject.SetActive(true);
			PopupButton1Text.text=Button0.ToUpper();
			PopupButton2Text.text=Button1.ToUpper();
			if(Delay>0)
			{
				StopCoroutine("PopupExitDelayMulti");
				StartCoroutine("PopupExitDelayMulti",Delay);
			}
			if(PopupUIHeadText!=null)
			{
				PopupUIHeadText.text = TheHead;
				PopupUIText.text = TheText;
			}
			else
			{
				if(TheHead!=string.Empty)
				{
					PopupUIText.text = TheHead+". "+TheText;
				}
				else
				{
					PopupUIText.text = TheText;
				}
			}
		}
		else
		{
			PopupType=2;
			ShoRec("PopupTwo");
			PopupTwo1Text.text=Button0.ToUpper();
			PopupTwo2Text.text=Button1.ToUpper();
			ShowPopup(TheHead,TheText,PopupInstance,false);
		}
	}

	public IEnumerator PopupExitDelayMulti( float Delay  ) 
	{
		PopupButton1.interactable=false;
		PopupButton2.interactable=false;
		yield return new WaitForSeconds(Delay);
		PopupButton1.interactable=true;
		PopupButton2.interactable=true;
	}

	public virtual void Popup1(  string TheHeadText,  string TheText,  string Instance,  string ButtonOne  ) 
	{
		if(NewUI != null)
		{
			Debug.LogError("Popup1() not supported in new UI system");
		}
		else
		{
			PopupType=1;
			ShoRec("PopupOne");
			Popup1Text.text=ButtonOne.ToUpper();
			ShowPopup(TheHeadText,TheText,Instance,false);
		}
	}

	public virtual void Popup2BlankReturn(  bool Which  ) 
	{
	}

	public virtual void Popup2(  string TheHeadText,  string TheText,  string Instance  ) 
	{
		if(NewUI != null)
		{
			Debug.LogError("Popup2() not supported in new UI system");
		}
		else
		{
			PopupInstance=Instance;
			Popup(TheHeadText,TheText,new Callback(this.Popup2BlankReturn));
		}
	}

	public virtual void Popup2(  string TheHeadText,  string TheText,  string Instance,  string ButtonOne,  string ButtonTwo  ) 
	{
		if(NewUI != null)
		{
			Debug.LogError("Popup2() not supported in new UI system");
		}
		else
		{
			PopupInstance=Instance;
			Popup(TheHeadText,TheText,ButtonOne,ButtonTwo,new Callback(this.Popup2BlankReturn));
		}
	}

	public virtual void NewRate(  bool Choice  ) 
	{
		if(Choice)
		{
			Rate();
		}
	}

	public virtual void Rate(  ) 
	{
		SendMessage("RatedApp",SendMessageOptions.DontRequireReceiver);
		if(AndroidStorefront() == AndroidStorefronts.Google)
		{
			Application.OpenURL(GenerateGoogleLink(App.BundleID));
		}
		else
		{
			Application.OpenURL(GenerateAmazonLink(App.BundleID));
		}
	}

	public virtual void PopupShare(  string TheHeadText,  string TheText,  string Instance  ) 
	{
		if(NewUI != null)
		{
			if(NewUI != null)
			{
				Debug.LogError("PopupShare() not supported in new UI system");
				return;
			}
			else
			{
				return;
			}
		}
		else
		{
			PopupType=3;
			ShoRec("PopupShare");
			ShowPopup(TheHeadText,TheText,Instance,false);
		}
	}

	public virtual void ShowPopup(  string TheHeadText,  string TheText,  string Instance,  bool DontBreakText  ) 
	{
		if(NewUI != null)
		{
			return;
		}
		if(PopupType!=3)
		{
			if(PopupShareHolder!=null)
			{
				PopupShareHolder.SetActive(false);
			}
		}
		PopupInstance=Instance;
		if(DontBreakText==false)
		{
			TheText=BreakText(TheText,PopupBreakLength);
		}
		Sho("Popup");
		PopupHeadText.text=TheHeadText.ToUpper();
		PopupText.text=TheText.ToUpper();
		if(BackSound!=null)
		{
			if(MuteSounds==false)
			{
				EffectsSource.clip=BackSound;
				EffectsSource.volume=BackVolume;
				EffectsSource.Play();
			}
		}
	}

	public virtual void PopupWasPressed(  string Name  ) 
	{
		if(NewUI != null)
		{
			return;
		}
		if(Name=="PopupTwo1")
		{
			if(PopupInstance=="UnlockNotEnough")
			{
				SendMessage("ShowStore");
			}
			else
			{
				if(PopupInstance=="Rate")
				{
					Rate();
				}
			}
			HidRec("Popup");
		}
		else
		{
			if(Name=="PopupTwo2")
			{
				HidRec("Popup");
			}
			else
			{
				if(Name=="Popup1")
				{
					HidRec("Popup");
				}
				else
				{
					if(Name=="PopupShareFacebook")
					{
						HidRec("Popup");
					}
					else
					{
						if(Name=="PopupShareTwitter")
						{
							HidRec("Popup");
						}
					}
				}
			}
		}
	}

	public virtual void RateApp(  ) 
	{
		if(NewUI)
		{
			Menu.Popup(Loc.L("RateHead")+" "+Loc.L("RateBody"),new Callback(this.NewRate));
		}
		else
		{
			Menu.Popup2(Loc.L("RateHead"),Loc.L("RateBody"),"Rate",Loc.L("Rate"),Loc.L("No"));
		}
	}

	public virtual void InitializeFade(  ) 
	{
		GameObject Fade = new GameObject("Fade");
		if(NewUI != null)
		{
			Fade.layer=5;
			Fade.transform.SetParent(NewUI.transform);
			Fade.transform.SetSiblingIndex(NewUI.transform.childCount-1);
			Fade.AddComponent(typeof(RectTransform));
			Fade.AddComponent(typeof(CanvasRenderer));
			FadeImage=(Image)Fade.AddComponent(typeof(Image));
			Fade.transform.localScale=Vector3.one;
			Fade.transform.localRotation=UnityEngine.Quaternion.identity;
			Fade.transform.localPosition=new Vector3(0,0,NewUIFadeDepth);
			(Fade.GetComponent(typeof(RectTransform))as RectTransform).anchorMin=Vector2.zero;
			(Fade.GetComponent(typeof(RectTransform))as RectTransform).anchorMax=Vector2.one;
			(Fade.GetComponent(typeof(RectTransform))as RectTransform).sizeDelta=Vector2.zero;
			FadeImage.color=Color.black;
			Fade.AddComponent(typeof(Button));
			FadeCanvasGroup=(CanvasGroup)Fade.AddComponent(typeof(CanvasGroup));
		}
		else
		{
			Fade.layer=GUI.layer;
			Fade.transform.position=new Vector3(0,0,FadeDepth);
			Fade.transform.localScale=new Vector3(0,0,1);
			Fade.transform.parent=GUI.transform;
			FadeTexture=(GUITexture)Fade.AddComponent(typeof(GUITexture));
			FadeTexture.pixelInset=new Rect(0,0,Screen.width,Screen.height);
			FadeTexture.texture=DarkTexture;
			VRSetupFade();
			LightTexture=new Texture2D(1,1,TextureFormat.ARGB32,false);
			LightTexture.SetPixel(0,0,Color.white);
			LightTexture.Apply();
		}
		if(NewUI != null)
		{
			foreach(Transform Child in NewUI.transform)
			{
				if(Child.tag!="SafeAreaSkip")
				{
					if(Child!=FadeImage.transform)
					{
						UnityEngine.Rect SafeArea=ScreenSafeArea;
						RectTransform Rect=(RectTransform)Child.GetComponent(typeof(RectTransform));
						Vector2 MinAnchor=SafeArea.position;
						Vector2 MaxAnchor=SafeArea.position+SafeArea.size;
						MinAnchor.x/=Screen.width;
						MinAnchor.y/=Screen.height;
						MaxAnchor.x/=Screen.width;
						MaxAnchor.y/=Screen.height;
						Vector2 Min=Rect.anchorMin;
						Vector2 Max=Rect.anchorMax;
						Min.x=MinAnchor.x;
						Max.x=MaxAnchor.x;
						Min.y=MinAnchor.y;
						Max.y=MaxAnchor.y;
						Rect.anchorMin=Min;
						Rect.anchorMax=Max;
					}
				}
			}
		}
	}

	public virtual IEnumerator Fade(  float TargetAlpha  ) 
	{
		if(NewUI != null)
		{
			FadeImage.color=new Color(0,0,0,FadeImage.color.a);
		}
		else
		{
			FadeTexture.texture=DarkTexture;
		}
		FadeSpeed=0.4f;
		StopCoroutine("FadeInOut");
		yield return StartCoroutine("FadeInOut",TargetAlpha);
	}

	public virtual IEnumerator Fade(  float TargetAlpha,  float Speed  ) 
	{
		if(NewUI != null)
		{
			FadeImage.color=new Color(0,0,0,FadeImage.color.a);
		}
		else
		{
			FadeTexture.texture=DarkTexture;
		}
		FadeSpeed=Speed;
		StopCoroutine("FadeInOut");
		yield return StartCoroutine("FadeInOut",TargetAlpha);
	}

	public virtual IEnumerator FadeLight(  float TargetAlpha  ) 
	{
		if(NewUI != null)
		{
			FadeImage.color=new Color(1,1,1,FadeImage.color.a);
		}
		else
		{
			FadeTexture.texture=LightTexture;
		}
		FadeSpeed=0.4f;
		StopCoroutine("FadeInOut");
		yield return StartCoroutine("FadeInOut",TargetAlpha);
	}

	public virtual IEnumerator FadeLight(  float TargetAlpha,  float Speed  ) 
	{
		if(NewUI != null)
		{
			FadeImage.color=new Color(1,1,1,FadeImage.color.a);
		}
		else
		{
			FadeTexture.texture=LightTexture;
		}
		FadeSpeed=Speed;
		StopCoroutine("FadeInOut");
		yield return StartCoroutine("FadeInOut",TargetAlpha);
	}

	public virtual IEnumerator FadeColor(  float TargetAlpha,  Color Col  ) 
	{
		FadeImage.color=new Color(Col.r,Col.g,Col.b,FadeImage.color.a);
		FadeSpeed=0.4f;
		StopCoroutine("FadeInOut");
		yield return StartCoroutine("FadeInOut",TargetAlpha);
	}

	public virtual IEnumerator FadeColor(  float TargetAlpha,  Color Col,  float Speed  ) 
	{
		FadeImage.color=new Color(Col.r,Col.g,Col.b,FadeImage.color.a);
		FadeSpeed=Speed;
		StopCoroutine("FadeInOut");
		yield return StartCoroutine("FadeInOut",TargetAlpha);
	}

	public virtual IEnumerator FadeInOut(  float TargetAlpha  ) 
	{
		if(IsVR)
		{
			(VRFade.GetComponent(typeof(Renderer))as Renderer).sharedMaterial.mainTexture=FadeTexture.texture;
		}
		float CurrentAlpha;
		if(NewUI != null)
		{
			if(FirstFade)
			{
				FadeCanvasGroup.blocksRaycasts=false;
			}
			else
			{
				FadeCanvasGroup.blocksRaycasts=true;
			}
			TargetAlpha*=2;
			FadeSpeed*=2;
			CurrentAlpha=FadeImage.color.a;
			FadeImage.enabled=true;
		}
		else
		{
			CurrentAlpha=FadeTexture.color.a;
			FadeTexture.enabled=true;
		}
		if(TargetAlpha>CurrentAlpha)
		{
			IsFadingOut=true;
			if(FadeCanvasGroup)
			{
				FadeCanvasGroup.blocksRaycasts=true;
			}
		}
		while(CurrentAlpha>TargetAlpha)
		{
			CurrentAlpha-=FadeSpeed*Time.deltaTime;
			if(NewUI != null)
			{
				float Alpha=Mathf.Clamp(CurrentAlpha,0,1);
				Color Col=FadeImage.color;
				Col.a=Alpha;
				FadeImage.color=Col;
			}
			else
			{
				float Alpha=Mathf.Clamp(CurrentAlpha,0,0.5f);
				Color Col=FadeTexture.color;
				Col.a=Alpha;
				FadeTexture.color=Col;
			}
			yield return null;
		}
		while(CurrentAlpha<TargetAlpha)
		{
			CurrentAlpha+=FadeSpeed*Time.deltaTime;
			if(NewUI != null)
			{
				float Alpha=Mathf.Clamp(CurrentAlpha,0,1);
				Color Col=FadeImage.color;
				Col.a=Alpha;
				FadeImage.color=Col;
			}
			else
			{
				float Alpha=Mathf.Clamp(CurrentAlpha,0,0.5f);
				Color Col=FadeTexture.color;
				Col.a=Alpha;
				FadeTexture.color=Col;
			}
			yield return null;
		}
		if(TargetAlpha==0)
		{
			if(NewUI != null)
			{
				FadeImage.enabled=false;
			}
			else
			{
				FadeTexture.enabled=false;
			}
		}
		IsFadingOut=false;
		if(FadeCanvasGroup)
		{
			FadeCanvasGroup.blocksRaycasts=false;
		}
	}

	public virtual void InitializeAudio(  ) 
	{
		EffectsSource=(AudioSource)gameObject.AddComponent(typeof(AudioSource));
		Mute=Saver.GetBoolean("Mute");
		if(Mute)
		{
			AudioListener.volume=0;
		}
	}

	public virtual void MuteAudio(  bool ShouldMute  ) 
	{
		Mute=ShouldMute;
		Saver.Set("Mute",Mute);
		Saver.Save();
		if(Mute)
		{
			AudioListener.volume=0;
		}
		else
		{
			AudioListener.volume=1;
		}
	}

	public virtual IEnumerator FadeAudio(  AudioSource TheSource,  float TargetVolume,  float TheSpeed  ) 
	{
		if(TargetVolume!=0)
		{
			TheSource.Play();
		}
		float SourceVolume = TheSource.volume;
		if(SourceVolume<TargetVolume)
		{
			while(SourceVolume<TargetVolume)
			{
				SourceVolume+=Time.deltaTime*TheSpeed;
				TheSource.volume=SourceVolume;
				yield return null;
			}
		}
		else
		{
			while(SourceVolume>TargetVolume)
			{
				SourceVolume-=Time.deltaTime*TheSpeed;
				TheSource.volume=SourceVolume;
				yield return null;
			}
		}
		TheSource.volume=TargetVolume;
		if(TargetVolume==0)
		{
			TheSource.Stop();
		}
	}

	public virtual void InitializeIAP(  ) 
	{
		Unibiller.onPurchaseComplete+=PurchaseCompleted;
		Unibiller.onPurchaseFailed+=PurchaseFailed;
		Unibiller.onTransactionsRestored+=TransactionsRestored;
		Unibiller.onBillerReady+=UnibillReady;
		List<ProductDefinition> definitions = new List<ProductDefinition>();
		for (int Counter = 0;Counter < App.IAPProducts.Count;Counter++)
		{
			string ProductID=App.IAPProducts[Counter].iOSID;
			if(AndroidStorefront() == AndroidStorefronts.Google)
			{
				if(App.IAPProducts[Counter].GoogleID!=String.Empty)
				{
					ProductID = App.IAPProducts[Counter].GoogleID;
				}
			}
			else
			{
				if(App.IAPProducts[Counter].AmazonID!=String.Empty)
				{
					ProductID = App.IAPProducts[Counter].AmazonID;
				}
			}
			definitions.Add(new ProductDefinition(ProductID, App.IAPProducts[Counter].Type));
		}
		Unibiller.Initialise(definitions);
		if(AndroidStorefront() == AndroidStorefronts.Amazon)
		{
			PlatformUsesOwnNotifications=true;
		}
	}

	public static AndroidStorefronts AndroidStorefront() 
	{
		if(RetrievedAndroidStorefrontThisSession==false)
		{
			TextAsset Asset=(TextAsset)Resources.Load(AndroidStorefrontPath,typeof(TextAsset));
			if(Asset==null)
			{
				Debug.LogError("Missing Android storefront designation file. Run Evbebex -> Set Up Platform");
				return default (AndroidStorefronts);
			}
			RetainedAndroidStorefront=(AndroidStorefronts)Enum.Parse(typeof(AndroidStorefronts),Asset.text);
			RetrievedAndroidStorefrontThisSession=true;
		}
		return RetainedAndroidStorefront;
	}

	public virtual void Purchase(  string ItemID  ) 
	{
		IsARestore=false;
		StartCoroutine(AdHold());
		BeginTransaction();
		string ProductID=App.BundleID+"."+ItemID;
		Unibiller.initiatePurchase(ProductID,"");
	}

	public virtual void Restore(  ) 
	{
		IsARestore=true;
		BeginTransaction();
		Unibiller.restoreTransactions();
	}

	public virtual void UnibillReady(  UnibillState State  ) 
	{
		if(State!=UnibillState.SUCCESS)
		{
			return;
		}
		UnibillIsReady = true;
		SendMessage("UnibillInitialized",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void BeginTransaction(  ) 
	{
		if(AndroidStorefront()!=AndroidStorefronts.Amazon)
		{
			LoadingDark(Loc.L("Connecting to store"));
		}
	}

	public virtual void PurchaseCompleted(  PurchasableItem Item  ) 
	{
		MadePurchase=true;
		Saver.Set("MadePurchase",MadePurchase);
		Saver.Save();
		if(PublishingPurchaseReceiver!=null)
		{
			string Product=Regex.Replace(Item.Id,App.BundleID+".",String.Empty);
			PublishingPurchaseReceiver.SendMessage("CompletePurchase",Product);
		}
		else
		{
			string Product=Regex.Replace(Item.Id,App.BundleID+".",String.Empty);
			SendMessage("CompletePurchase",Product);
		}
		Hid("Loading");
	}

	public virtual void PurchaseFailed(  PurchaseFailedEvent Event  ) 
	{
		if(PlatformUsesOwnNotifications==false)
		{
			if(Event.Reason==PurchaseFailureReason.USER_CANCELLED)
			{
				Popup(Loc.L("PurchaseCancelled"),Loc.L("TryLater"));
			}
			else
			{
				Popup(Loc.L("PurchaseFailed"),Loc.L("TryLater"));
			}
		}
		SendMessage("UnibillPurchaseFailed",SendMessageOptions.DontRequireReceiver);
		Hid("Loading");
	}

	public virtual void TransactionsRestored(  bool Successful  ) 
	{
		if(Successful)
		{
		}
		else
		{
			if(PlatformUsesOwnNotifications==false)
			{
				Popup(Loc.L("Error"),Loc.L("RestoreFailed"));
			}
		}
		Hid("Loading");
	}

	public virtual string PurchasableItemCost(  string ItemID  ) 
	{
		string ProductID=App.BundleID+"."+ItemID;
		if(Unibiller.GetPurchasableItemById(ProductID)==null)
		{
			ProductID=ItemID;
			if(Unibiller.GetPurchasableItemById(ProductID)==null)
			{
				Debug.LogError("Couldn't find purchaseableitem with ID "+ProductID);
				return String.Empty;
			}
		}
		return Unibiller.GetPurchasableItemById(ProductID).localizedPriceString;
	}

	public static void InitializePush(  ) 
	{
	}

	public virtual string ProcessMoreImage(  GUITexture TheObject  ) 
	{
		UnityScript.Lang.Array Array=TheObject.name.Split(' ');
		string Name=Array[0].ToString();
		string Val=Name.Substring(Name.Length-1,1);
		MoreApp MoreApp=App.MoreApps[int.Parse(Val)];
		if(AndroidStorefront()==AndroidStorefronts.Google&&MoreApp.BundleIDGoogle==String.Empty|| AndroidStorefront()==AndroidStorefronts.Amazon&&MoreApp.BundleIDAmazon==String.Empty)
		{
			TheObject.color=new Color(0.2f,0.2f,0.2f,0.5f);
			foreach(Transform Child in TheObject.transform)
			{
				Color Col=((GUIText)Child.GetComponent(typeof(GUIText))).material.color;
				Col.a=0.9f;
				((GUIText)Child.GetComponent(typeof(GUIText))).material.color=Col;
				Child.gameObject.SetActive(true);
			}
		}
		return "More"+App.MoreApps[int.Parse(Val)].ImageName;
	}

	//Popup state
	public SimpleCallback PopupSingleCallback;
	public int PopupType;
	public string PopupInstance = string.Empty;

	//Fade, set by the scene
	public float FadeDepth = 100;
	public float NewUIFadeDepth;
	public bool FirstFade;
	public float FadeSpeed = 0.4f;
	public Texture DarkTexture;
	public Texture2D LightTexture;
	public Image FadeImage;
	public GUITexture FadeTexture;
	public CanvasGroup FadeCanvasGroup;
	public GameObject VRFade;

	//The part of the screen that nothing covers: all of it here
	public virtual Rect ScreenSafeArea
	{
		get { return new Rect(0, 0, Screen.width, Screen.height); }
	}

	//Audio
	public bool Mute;
	public AudioClip BackSound;
	public float BackVolume = 1;

	//Store
	public static string AndroidStorefrontPath = "AndroidStorefront";
	public static bool RetrievedAndroidStorefrontThisSession;
	public static AndroidStorefronts RetainedAndroidStorefront;
	public bool PlatformUsesOwnNotifications;
	public bool IsARestore;
	public bool UnibillIsReady;
	public bool MadePurchase;
	public GameObject PublishingPurchaseReceiver;
	public bool AdsHeld;

	//Ads
	public bool HasRewardedVideos;
	public int VideoAdCacheDelay = 10;
	public bool ForcedInitialVideoFetch;

	//The fade mirrored in front of the VR camera
	public virtual void VRSetupFade(  )
	{
		VRFade = new GameObject("VRFade");
		VRFade.AddComponent(typeof(MeshRenderer));
		if(GUI3D != null)
		{
			VRFade.transform.parent = GUI3D.transform;
		}
	}

	public virtual void ShowStore(  )
	{
		Sho("Store");
	}

	//A product bought: remember it
	public virtual void CompletePurchase(  string Product  )
	{
		Saver.Set("Purchased" + Product, true);
		Saver.Save();
	}

	//No pause ads while a purchase runs
	public virtual IEnumerator AdHold(  )
	{
		AdsHeld = true;
		yield return null;
		while(LoadingMenu != null && LoadingMenu.activeInHierarchy)
		{
			yield return null;
		}
		AdsHeld = false;
	}

	public virtual IEnumerator FetchPauseAd(  )
	{
		Heyzap.HZInterstitialAd.Fetch();
		yield break;
	}

	public virtual IEnumerator FetchVideo(  )
	{
		Heyzap.HZIncentivizedAd.Fetch();
		yield break;
	}

	public static string GenerateGoogleLink(  string Bundle  )
	{
		return "https://play.google.com/store/apps/details?id=" + Bundle;
	}

	public static string GenerateAmazonLink(  string Bundle  )
	{
		return "https://www.amazon.com/gp/mas/dl/android?p=" + Bundle;
	}

	//MORE<n>: that app's page on this storefront
	public virtual void MoreWasPressed(  string Name  )
	{
		MoreApp MoreApp = App.MoreApps[int.Parse(Name.Substring(4))];
		if(AndroidStorefront() == AndroidStorefronts.Google && MoreApp.BundleIDGoogle != String.Empty)
		{
			Application.OpenURL(GenerateGoogleLink(MoreApp.BundleIDGoogle));
		}
		if(AndroidStorefront() == AndroidStorefronts.Amazon && MoreApp.BundleIDAmazon != String.Empty)
		{
			Application.OpenURL(GenerateAmazonLink(MoreApp.BundleIDAmazon));
		}
	}
}
