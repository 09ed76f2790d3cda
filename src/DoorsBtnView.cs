/*
 * Shows either the open-doors button or the close-doors button, and forwards their clicks through
 * two public callbacks. The door state is stored even while the view is hidden, so Show can later
 * bring back the right button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DoorsBtnView : MonoBehaviour
{
    #region Serialize Fields
    [SerializeField]
    private Button open;
    [SerializeField]
    private Button close;

    #endregion Serialize Fields

    #region Fields
    /// <summary>
    /// The no-op defaults let a click fire safely before any handler has been assigned.
    /// </summary>
    public Action openDoorsClick = () => { };
    public Action closeDoorsClick = () => { };

    private bool currIsOpen;
    private bool isShowing;


    #endregion Fields

    #region LC
    void Start()
    {
        open.onClick.AddListener(OpenDoorsClick);
        close.onClick.AddListener(CloseDoorsClick);
    }

    private void OpenDoorsClick()
    {
        openDoorsClick();
    }

    private void CloseDoorsClick()
    {
        closeDoorsClick();
    }
    #endregion LC

    #region Methods
    /// <summary>
    /// While hidden only the state is stored; for example ChangeOpened(true) followed by Show()
    /// makes only the close button visible.
    /// </summary>
    public void ChangeOpened(bool isOpen)
    {
        currIsOpen = isOpen;
        if (isShowing)
        {
            open.gameObject.SetActive(!currIsOpen);
            close.gameObject.SetActive(currIsOpen);
        }
    }

    public void Show()
    {
        isShowing = true;
        ChangeOpened(currIsOpen);
    }

    public void Hide()
    {
        isShowing = false;
        open.gameObject.SetActive(false);
        close.gameObject.SetActive(false);
    }
    #endregion Methods
}
