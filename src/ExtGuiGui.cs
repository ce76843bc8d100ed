/*
 * Holds references to the exterior views and coordinates switching between the AR view and the
 * locate-target prompt, along with scene fades, features and tutorial. The two Config methods form
 * a pair: ConfigForLocateTargetView may start a delayed coroutine that locks the AR view in state
 * 0, and ConfigForArView stops that coroutine, hides the prompt and unlocks the AR view.
 */
using System.Collections;
using UnityEngine;

public class ExtGuiGui : GuiGuiBase
{   // constants
    private const string ConfigForLocateTargetCoroutineName = nameof(ConfigForLocateTargetCoroutine);

    // fields
    public ExtGuiFrameViewController FrameViewController;
    public ExtGuiLocateTargetViewController LocateTargetViewController;
    public ExtGuiArViewController ArViewController;
    public ExtGuiFeaturesViewController FeaturesViewController;
    public ExtGuiTutorialViewController TutorialViewController;
    public AppGuiFadeViewController SceneFadeViewController;


    // methods
    public void ConfigForLocateTargetView()
    {
        // If the AR view is already in state 0, the prompt shows at once; otherwise the coroutine
        // staggers the switch.
        if (ArViewController.ViewState == 0)
        {
            LocateTargetViewController.SetViewState(1);
        }
        else
        {
            // Started by name so that ConfigForArView can stop it with StopCoroutine on the same
            // string.
            StartCoroutine(ConfigForLocateTargetCoroutineName);
        }
    }


    public void ConfigForArView()
    {
        StopCoroutine(ConfigForLocateTargetCoroutineName);
        LocateTargetViewController.SetViewState(0);
        ArViewController.IsViewStateLocked = false;
        if (ArViewController.ViewState == 0)
        {
            ArViewController.RestoreViewStateBeforeNone();
        }
    }


    public void FadeInOutScene(bool shouldFadeInElseOut, bool shouldAnimate = true)
    {
        // Fading in maps to state 0 and fading out to state 1.
        SceneFadeViewController.SetViewState(shouldFadeInElseOut ? 0 : 1, shouldAnimate);
    }


    public void ShowFeatures()
    {
        FeaturesViewController.ShowLastFeature();
    }


    public void SetFeaturesViewControllerViewState(int viewState)
    {
        FeaturesViewController.SetViewState(viewState);
    }


    public void ShowTutorial()
    {
        TutorialViewController.SetViewState(ExtGuiTutorialViewController.ViewStateMain);
    }


    public void DeselectFeaturesButton()
    {
        ArViewController.MainView.FeaturesButton.SetSelected(false);
    }


    public bool AreSceneBlockingViewsVisible()
    {
        return (FeaturesViewController.ViewState != ExtGuiFeaturesViewController.ViewStateNone) ||
            (TutorialViewController.ViewState != ExtGuiTutorialViewController.ViewStateNone);
    }


    private IEnumerator ConfigForLocateTargetCoroutine()
    {
        // The sequence totals 1.95 s: the prompt appears after 0.5 s, and 1.45 s later the AR view
        // goes to state 0, is locked and the event is raised.
        yield return new WaitForSeconds(0.5f);
        LocateTargetViewController.SetViewState(1);
        yield return new WaitForSeconds(1.45f);
        ArViewController.SetViewState(0);
        ArViewController.IsViewStateLocked = true;
        ExtGuiController.Instance.InvokeArViewControllerViewStateLockedNone();
    }
}
