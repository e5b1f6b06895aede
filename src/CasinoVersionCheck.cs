/*
 * Downloads an update archive with a WebClient into the parent of the working directory, shows its
 * progress in the UI, then unpacks it over that folder and launches the updated executable. The
 * WebClient event handlers only store numbers and set flags, and Update reads those flags each
 * frame to change the UI, delete files or start extraction. Start kills running instances,
 * installs the certificate check and starts the download coroutine plus the two coroutines that
 * attach the handlers. A successful completion moves m_callOnce to 1, which makes Update start
 * FileToExtract once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Diagnostics;
using System.Linq;
using Ionic.Zip;

public class CasinoVersionCheck : MonoBehaviour {
	public Slider m_progressBar;
	public Text m_progressText;
	public Text m_downloadMsgText;
	public GameObject m_msgBox;
	public Image m_fillImage;
	int i = 0;

	public Button m_okBUtton;
	public Button m_redownload;
	WWW www;
	bool isUnzipped = false;
	bool m_connect = false;
	bool m_pathCreated = false;
	X509Certificate2 adminClient = null;
	string clientCertPath = string.Empty;
	string s;
	string keypath;
	WebClient webClient = new WebClient();
	bool m_complete = false;
	bool m_showProgress = false;
	double bytesIn = 0;
	double totalBytes = 0;
	double percentage = 0;
	int RetryMaxCount = 5;
	/// <summary>
	/// Gates extraction: completion increments it to 1, Update starts FileToExtract and moves it to
	/// 2, so later completions never match 1 again.
	/// </summary>
	int m_callOnce=0;
	bool m_cancel = false;
	bool m_downloadFailed = false;
	string exception = string.Empty;
	bool m_noInternet = false;
	int retryCount = 0;


	void Start () {
		keypath = Path.Combine(Application.streamingAssetsPath, "keystore.p12");
		print(Application.dataPath);
		X509Certificate2 certificate = new X509Certificate2(keypath,"KEYSTORE_PASSWORD");
		// This callback is process-wide, so every HTTPS request accepts a server certificate only
		// when there are no SSL policy errors.
		ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
		// Removes any archive left from an earlier run before a new one is written to the same
		// path.
		File.Delete(Directory.GetParent(Directory.GetCurrentDirectory())+ "/Casino.zip");

		Process[] localByName = Process.GetProcesses ();

		// Each process with that name is killed and given up to one second to exit;
		// InvalidOperationException from a process that cannot be queried is ignored so the loop
		// continues.
		foreach (Process process in localByName) {
			try{
				if (!process.HasExited && process.ProcessName == "Casino"){

					process.Kill();
					process.WaitForExit(1000);
				}

			}catch(InvalidOperationException){
			}
		}
		// StartCoroutine runs each body up to its first yield at once, so both handlers are
		// attached during this Start call.
		StartCoroutine (filedownload ());

		StartCoroutine (Progress ());
		StartCoroutine (DownloadComplete ());

	}


	private static bool IsInsideFolder(string baseDir, string target) {
		// The base gets exactly one trailing separator so that a sibling like "C:\ab" does not
		// pass as being inside "C:\a"; the comparison ignores case.
		string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string full = Path.GetFullPath(target);
		return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
	}

	public static bool ValidateServerCertificate (object sender, X509Certificate certificate, X509Chain chain,  SslPolicyErrors sslPolicyErrors) {
		print("valid");
		return sslPolicyErrors == SslPolicyErrors.None;
	}

	IEnumerator DownloadComplete()
	{
		webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
		yield return new UnityEngine.WaitForEndOfFrame();
	}

	public void OkToQuit(){
		string localexepath=Directory.GetParent(Directory.GetCurrentDirectory())+"/Casino/Casino.exe";
		Process.Start (localexepath);
		UnityEngine.Application.Quit();

	}

	public IEnumerator filedownload()
	{
		try{
			// The download starts only while the message box is active; otherwise this coroutine
			// does nothing.
			if (m_msgBox.activeSelf) {
				ZipFile loadzipfile = new ZipFile ();
				loadzipfile.AddFile(Directory.GetParent(Directory.GetCurrentDirectory())+ "/Casino.zip");

				// DownloadFileAsync returns at once, so the catch only sees errors raised while
				// starting; later errors reach client_DownloadFileCompleted through e.Error.
				webClient.DownloadFileAsync(new Uri(Globals.socketList[Globals.m_gameIndex].updateLink), Directory.GetParent(Directory.GetCurrentDirectory())+ "/Casino.zip");


				m_downloadMsgText.text = "New Version Updating.....";
			}
		}catch (WebException e)  {
			WebException webEx = e;
			print(webEx);

		}
		yield return new UnityEngine.WaitForEndOfFrame();
	}

	void client_DownloadProgressChanged (object sender, DownloadProgressChangedEventArgs e)
	{
		try {
			bytesIn = double.Parse (e.BytesReceived.ToString ());
			totalBytes = double.Parse (e.TotalBytesToReceive.ToString ());
			// For example, 512 of 2048 bytes gives 25.
			percentage = bytesIn / totalBytes * 100;
		

			m_showProgress = true;
		} catch (WebException exception) {
			print (exception);

		}
	}

	/// <summary>
	/// Maps each completion to exactly one flag (cancelled, failed or complete), which Update acts
	/// on in a later frame.
	/// </summary>
	void client_DownloadFileCompleted (object sender, AsyncCompletedEventArgs e)
	{
		try{
			if (e.Cancelled == true){
				webClient.Dispose();
				m_cancel = true;

			}else if (e.Error != null){
				m_downloadFailed = true;
			}else{

				m_complete = true;
			}
		}catch(WebException exception){
			print(exception);

		}
	}

	public IEnumerator Progress()
	{
		webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler (client_DownloadProgressChanged);
		yield return new UnityEngine.WaitForEndOfFrame();
	}

	public void CancelDownload(){
		webClient.CancelAsync ();
		// CancelAsync ends with a Cancelled completion; m_cancel is also set here directly, but
		// only after FileToExtract has stored an error message.
		if(exception!=string.Empty){
		m_cancel = true;
		}
	}

	public void ReDownload()
	{
		WebClient webClient = new WebClient();
			StartCoroutine(filedownload());
			StartCoroutine (Progress ());
			StartCoroutine (DownloadComplete ());
			m_redownload.interactable=false;

	}


	// Update is called once per frame
	void Update () {
		if (m_showProgress) {
			// The percentage is truncated to a whole number, so 37.8 shows as 37%.
			m_progressBar.value = (float)int.Parse (Math.Truncate (percentage).ToString ());
		
			m_progressText.text = Convert.ToInt32 (m_progressBar.value).ToString () + "%";
		}
		if (m_complete) {
           m_downloadMsgText.text = "Download Complete";
		     m_progressText.text = string.Empty;
			m_pathCreated = true;
			m_callOnce++;
			m_complete=false;
		}

		// After a cancel, the partial archive is deleted and the app quits, which also runs
		// OnApplicationQuit.
		if (m_cancel) {

			m_downloadMsgText.text = "Download Canceled Retry";
			File.Delete (Directory.GetParent (Directory.GetCurrentDirectory ()) + "/Casino.zip");
			m_redownload.interactable=true;
			m_cancel = false;
			Application.Quit();
		}

		// Unlike a cancel, a failure keeps the app open so ReDownload can be used.
		if (m_downloadFailed) {

			m_downloadMsgText.text = "Download Failed Retry";
			File.Delete (Directory.GetParent (Directory.GetCurrentDirectory ()) + "/Casino.zip");
			m_redownload.interactable=true;
			m_downloadFailed = false;
		}

		if (m_callOnce == 1) {
			StartCoroutine (FileToExtract ());
			m_callOnce++;
		}
	}


	void OnApplicationQuit(){

		CancelDownload();
		File.Delete(Directory.GetParent(Directory.GetCurrentDirectory())+ "/Casino.zip");

	}

	public IEnumerator FileToExtract()
	{

		// Running instances are killed again before their files are written over.
		Process[] localByName = Process.GetProcesses ();
	
		foreach (Process process in localByName) {
			try{
				if (!process.HasExited && process.ProcessName == "Casino"){
					
					process.Kill();
					process.WaitForExit(1000);
				}

			}catch(InvalidOperationException){
			}
		}
		string path = string.Empty;
		path = Directory.GetParent (Directory.GetCurrentDirectory ()).ToString ();

		path = path + "/Casino.zip";

		try{
			if(m_pathCreated){

				// Cleared first so that one completion yields at most one extraction.
				m_pathCreated=false;
				using (ZipInputStream s = new ZipInputStream(File.OpenRead(path))) {
					ZipEntry theEntry;

					
					while ((theEntry = s.GetNextEntry()) != null) {
						
						Console.WriteLine(theEntry.FileName);
						{
							
							string directoryName = Path.GetDirectoryName(theEntry.FileName);
							string fileName      = Path.GetFileName(theEntry.FileName);
							if (fileName != String.Empty)
							{
								// Removing the 10 characters of the archive file name leaves the
								// parent folder with a trailing slash.
								string myPath = path.Substring(0, path.Length - 10);
								myPath = myPath + "/"  + theEntry.FileName;
								// Entries that resolve outside the parent folder, for example
								// through "..", are skipped.
								if (!IsInsideFolder(Directory.GetParent(Directory.GetCurrentDirectory()).ToString(), myPath)) {

									continue;
								}
								UnityEngine.Debug.Log("Unzipping: " + myPath);
								m_downloadMsgText.text = myPath;
								// Entries whose path contains these names are not extracted.
								if(myPath.Contains("Install.exe")||myPath.Contains("Install_Data") ){

									continue;
								}
								byte[] data = new byte[2048];
								// FileMode.Create overwrites existing files; the entry is copied
								// in 2048-byte chunks until Read returns 0 at the end of the
								// entry.
								using (FileStream unzipFileStream = File.Open(myPath, FileMode.Create)) {


									int size = 2048;
									while (true) {
										size = s.Read(data, 0, data.Length);
										if (size > 0) {
											unzipFileStream.Write(data, 0, size);
										} else {
											break;
										}
									}
								}
							}
							else if (directoryName.Length > 0 && IsInsideFolder(Directory.GetParent(Directory.GetCurrentDirectory()).ToString(), Directory.GetParent(Directory.GetCurrentDirectory())+ "/"+  directoryName))
							{
								// An entry with an empty file name is a directory, and it is
								// created only when it lies inside the parent folder.
								Directory.CreateDirectory(Directory.GetParent(Directory.GetCurrentDirectory())+ "/"+  directoryName);

							}
						}
					}
				}

				m_downloadMsgText.text = "Download Completed. Update is in progress, Please wait !!!";           
				string casinoExePath=Directory.GetParent(Directory.GetCurrentDirectory())+"/Casino/Casino.exe";
			
				// Runs only after every entry has been handled; the updated executable starts and
				// this app quits.
				Process.Start (casinoExePath);
				UnityEngine.Application.Quit ();
			}
		}catch(Exception e){
			// Any failure appends its message to the status text and stores it in exception, which
			// lets CancelDownload set m_cancel.
			m_downloadMsgText.text = m_downloadMsgText.text+ e.Message+"Error in auto-update. Please Install Casino manually from \nhttps://casino.example/";
			exception = e.Message;
		}
		yield return new UnityEngine.WaitForEndOfFrame();
	}
}
