/*
 * Drives the bundle loading screen from LoaderBundle's static events. It fills a progress bar and
 * switches between the plain loading view and the server download view by network state. On an
 * error it shows the error window and returns to the menu scene six seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using AMUtils;

public class InterfaceBundle : MonoBehaviour
{
	[SerializeField] [Header("Отображение обычной загрузки Bundle:")] private GameObject UsualLoad;
	[SerializeField] [Header("Отображение скачивания с сервера:")] private GameObject DownloadObject;
	[SerializeField] [Header("Компоненты для ошибок соединения:")] private GameObject ErrorWindow;
	[SerializeField] private Text ErrorCode;
	[SerializeField] private Image BarDownload;
	
	#region Subscribe on events
	/// <summary>
	/// Handlers are added on enable and removed on disable, so the static events do not call a
	/// disabled screen.
	/// </summary>
	private void OnEnable () 
	{
		LoaderBundle.DownloadProgress += ProgressDownload;
		LoaderBundle.ShowError += OnShowError;
		LoaderBundle.CheckConnection += ShowConnectionStatus;
	}
	
	private void OnDisable () 
	{
		LoaderBundle.DownloadProgress -= ProgressDownload;
		LoaderBundle.ShowError -= OnShowError;
		LoaderBundle.CheckConnection -= ShowConnectionStatus;
	}
	#endregion

	private void ProgressDownload (float progress)
	{
		BarDownload.fillAmount = progress;
	}

	private void OnShowError (string textError)
	{
		UsualLoad.SetActive(false);
		DownloadObject.SetActive(false);
		ErrorWindow.SetActive(true);
		ErrorCode.text += textError;

		// Invoke finds LoadMenu by its name string, so renaming that method stops the return to
		// the menu without a compile error.
		Invoke("LoadMenu",6f);
	}
	
	private void LoadMenu ()
	{
		CustomLevelLoader.LoadLevel("menu");
	}

	private void ShowConnectionStatus ()
	{
		UsualLoad.SetActive(!AMNetwork.IsConnected());
		DownloadObject.SetActive(AMNetwork.IsConnected());
	}
}
