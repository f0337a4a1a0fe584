/*
 * Downloads an update archive for the Casino program to the parent of the working directory,
 * unpacks it there and restarts the program. Start closes running Casino processes, sets a
 * process-wide TLS check and starts the WebClient download through three coroutines. The WebClient
 * event handlers only set fields (percentage, m_complete, m_cancel, exception). Update reads those
 * fields each frame to drive the UI. It also starts FileToExtract, which writes the entries next
 * to the archive, launches Casino/Casino.exe and quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Diagnostics;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.ComponentModel;
using Ionic.Zip;
using Debug = UnityEngine.Debug;


public class CasinoVersionCheck : MonoBehaviour
{
	public Slider m_progressBar;

	public Text m_progressText;

	public Text m_downloadMsgText;

	public GameObject m_msgBox;

	public Image m_fillImage;

	/// <summary>
	/// Counts completed downloads. Update starts extraction whenever it equals exactly 1.
	/// </summary>
	int i = 0;

	public Button m_okBUtton;

	public Button m_redownload;

	public string m_downloadUrl = "https://updates.example/download";

	public string m_keystorePassword;

	private WebClient webClient = new WebClient();

	private WWW www;

	private bool isUnzipped = false;

	private string clientCertPath = "";

	private bool m_connect = false;

	private bool m_pathCreated = false;

	private int RetryMaxCount = 5;

	private X509Certificate2 adminClient;

	string s;

	string keypath;

	/// <summary>
	/// Holds the last error message. An empty string means none has been recorded, which
	/// CancelDownload relies on.
	/// </summary>
	private string exception = "";

	private bool m_complete = false;

	private bool m_showProgress = false;

	private double bytesIn = 0;

	private double totalBytes = 0;

	private double percentage = 0;

	private int m_callOnce = 0;

	private bool m_cancel = false;

	private bool m_downloadFailed = false;

	private bool m_noInternet = false;

	private int retryCount = 0;

	private void Start()
	{
		keypath = Path.Combine(Application.streamingAssetsPath, "keystore.p12");
		print(Application.dataPath);
		// Replaces ServicePointManager's callback for every HTTPS request in the process, not just
		// this download.
		new X509Certificate2(keypath, m_keystorePassword);
		ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
		// Any previous archive is removed before the new download writes to the same path.
		File.Delete(Directory.GetParent(Directory.GetCurrentDirectory()) + "/Casino.zip");
		Process[] processes = Process.GetProcesses();
		foreach (Process process in processes)
		{
			try
			{
				// InvalidOperationException, thrown when a process has already gone or its details
				// cannot be read, is ignored so the scan continues.
				if (!process.HasExited && process.ProcessName == "Casino")
				{
					process.Kill();
					process.WaitForExit(1000);
				}
			}
			catch (InvalidOperationException)
			{
			}
		}
		// Each StartCoroutine runs its routine up to the first yield before returning, so these
		// calls run in the order written.
		StartCoroutine(filedownload());
		StartCoroutine(Progress());
		StartCoroutine(DownloadComplete());
	}

	public static bool ValidateServerCertificate(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
	{
		print("valid");
		// Accepts the server certificate only when chain and name checks report no errors.
		return sslPolicyErrors == SslPolicyErrors.None;
	}
	private IEnumerator DownloadComplete()
	{
		webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);

		yield return new WaitForEndOfFrame();
	}
	/// <summary>
	/// Lets the user launch the installed program by hand and close the updater.
	/// </summary>
	public void OkToQuit()
	{

		Process.Start(Directory.GetParent(Directory.GetCurrentDirectory()) + "/Casino/Casino.exe");
		Application.Quit();
	}

	public IEnumerator filedownload()
	{
		try
		{
			// The download starts only if the message box is active when the coroutine runs;
			// otherwise nothing is fetched.
			if (m_msgBox.activeSelf)
			{
				ZipFile zip = new ZipFile();
				zip.AddFile(Directory.GetParent(Directory.GetCurrentDirectory()) + "/Casino.zip");

				webClient.DownloadFileAsync(new System.Uri(m_downloadUrl), Directory.GetParent(Directory.GetCurrentDirectory()) + "/Casino.zip");
				m_downloadMsgText.text = "New Version Updating.....";
			}
		}
		catch (WebException e)
		{
			print(e);
		}
		yield return new WaitForEndOfFrame();
	}

	private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		try
		{
			bytesIn = double.Parse(e.BytesReceived.ToString());
			totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
			// Gives a percentage, e.g. 512 of 2048 bytes received gives 25.0.
			percentage = bytesIn / totalBytes * 100;
			m_showProgress = true;
		}
		catch (WebException e1)
		{
			print(e1);
		}
    }
    private void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			try
			{
				// Both cancellation and error lead to m_cancel, which makes the next Update delete
				// the archive and quit.
				if (e.Cancelled == true)
				{
					webClient.Dispose();
					m_cancel = true;
				}
				else if (e.Error != null)
				{
					exception = e.Error.Message;
					m_cancel = true;
				}
				else
				{
					// Success counts only when the last progress event reported every byte. A
					// finished download at, say, 99.9 leaves m_complete false.
					if (percentage == 100)
					{
						m_complete = true;
					}
				}
		
			}
			catch (WebException e1)
			{
				print(e1);
			}

		}
	public IEnumerator Progress()
	{
        webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
		yield return new WaitForEndOfFrame();
    }

	public void CancelDownload()
	{
		// Cancelling makes WebClient raise the completion event with Cancelled set, which sets
		// m_cancel there as well.
		webClient.CancelAsync();
		if (exception != "")
		{
			m_cancel = true;
		}
	}

	public void ReDownload()
	{
		// Handlers were attached to the old client, so all three coroutines run again to hook the
		// new one.
		webClient = new WebClient();
		StartCoroutine(filedownload());
		StartCoroutine(Progress());
		StartCoroutine(DownloadComplete());
		m_redownload.interactable = false;
	}




	private void Update()
	{
		if (m_showProgress)
		{
			// Truncates rather than rounds, so 99.7 shows as 99.
			m_progressBar.value = (float)int.Parse(Math.Truncate(percentage).ToString());

			m_progressText.text = Convert.ToInt32(m_progressBar.value).ToString() + "%";
	

		}
		if (m_complete == true)
		{
			m_downloadMsgText.text = "Download Complete";
			m_progressText.text = "";
			m_pathCreated = true;
			// Moves the counter to 1, which the check below acts on in this same frame.
			m_callOnce++;
			m_complete = false;

		}

		if(m_cancel == true)
		{
			m_downloadMsgText.text = "Download Canceled Retry";
			File.Delete(Directory.GetParent(Directory.GetCurrentDirectory()) + "/Casino.zip");
			m_redownload.interactable = true;
			m_cancel = false;
			// Quitting here means the re-enabled retry button is only visible until the
			// application closes.
			Application.Quit();

		}
		// The counter stays at 1, so this runs every frame afterwards. Because FileToExtract
		// clears m_pathCreated, only the first such call extracts.
		if(m_callOnce == 1)
		{
			StartCoroutine(FileToExtract());
		}
	}

	private static bool IsInsideFolder(string baseFolder, string target)
	{
		// The trailing separator stops a sibling folder matching by prefix, e.g. base C:\Games
		// would otherwise accept C:\GamesOld\a.dll. The comparison ignores case.
		string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string full = Path.GetFullPath(target);
		return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
	}

	void OnApplicationQuit()
	{
		CancelDownload();
		File.Delete(Directory.GetParent(Directory.GetCurrentDirectory()) + "/Casino.zip");
	}
	public IEnumerator FileToExtract()
	{
		Process[] processes = Process.GetProcesses();
		foreach (Process process in processes)
		{
			try
			{
				if (!process.HasExited && process.ProcessName == "Casino")
				{
					process.Kill();
					process.WaitForExit(1000);
				}
			}
			catch (InvalidOperationException)
			{
			}
		}
		string path = "";
		path = Directory.GetParent(Directory.GetCurrentDirectory()).ToString();
		path += "/Casino.zip";

		try
		{
			// Cleared before extraction so that later calls from Update skip straight to the
			// yield.
			if (m_pathCreated)
			{
		
				m_pathCreated = false;
				using (ZipInputStream s = new ZipInputStream(File.OpenRead(path)))
				{

					ZipEntry theEntry;
					while ((theEntry = s.GetNextEntry()) != null)
					{

						Console.WriteLine(theEntry.FileName);

						string directoryName = Path.GetDirectoryName(theEntry.FileName);

						// Entries with an empty file name, such as "Data/", are directories and go
						// to the branch below.
						if (Path.GetFileName(theEntry.FileName) != String.Empty)
						{
							// Drops the ten characters of "Casino.zip", leaving the parent folder
							// with its trailing slash.
							string newpath2 = path.Substring(0, path.Length - 10);

							newpath2 = newpath2 + "/" + theEntry.FileName;

							Debug.Log("Unzipping: " + newpath2);

							m_downloadMsgText.text = newpath2;


							// Writes only entries that resolve inside the parent folder and whose
							// paths contain none of the listed file or folder names. Those files
							// are left as they are on disk.
							if (IsInsideFolder(Directory.GetParent(Directory.GetCurrentDirectory()).ToString(), newpath2) &&
								!newpath2.Contains("Install.exe") && !newpath2.Contains("Install_Data") && !newpath2.Contains("D3D12Core.dll") &&
								!newpath2.Contains("D3D12Core.dll") && !newpath2.Contains("mono-2.0-bdwgc.dll") && !newpath2.Contains("MonoPosixHelper.dll")
								&& !newpath2.Contains("UnityCrashHandler32.exe") && !newpath2.Contains("UnityPlayer.dll"))
							{
								byte[] data = new byte[2048];
								using (FileStream streamWriter = File.Open(newpath2, FileMode.Create))
								{
									int size = 2048;
									// Copies the current entry in 2048-byte chunks; Read returns 0
									// at the end of the entry.
									while (true)
									{
										size = s.Read(data, 0, data.Length);

										if (size > 0)
										{
											streamWriter.Write(data, 0, size);
										}
										else
										{
											break;
										}
									}
								}
							}
						}

						else if (directoryName.Length > 0)
						{
							string newDirectory = Directory.GetParent(Directory.GetCurrentDirectory()) + "/" + directoryName;
							if (IsInsideFolder(Directory.GetParent(Directory.GetCurrentDirectory()).ToString(), newDirectory))
							{
								Directory.CreateDirectory(newDirectory);
							}
						}
					}
					m_downloadMsgText.text = "Download Completed. Update is in progress, Please wait !!!";
					// Reached only after every entry has been processed without an exception.
					Process.Start(Directory.GetParent(Directory.GetCurrentDirectory()) + "/Casino/Casino.exe");

					Application.Quit();
				}

			}

		}
		catch (Exception e)
        {
			// Appends the message, so repeated failures pile up in the text field.
			m_downloadMsgText.text += e.Message + "Error in auto-update. Please Install Casino manually from \nhttps://casino-downloads.example/";
            exception = e.Message;
        }
		yield return new WaitForEndOfFrame();
	}
}
