using System;
using System.Net.Sockets;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public partial class Client : MonoBehaviour
{
  public void CancelTranRequest()
  {
  	// A new C# array is zero-filled, so WriteData gets a blank buffer.
  	byte[] readBuffer = new byte[BUFFSIZE1];
  
  	WriteData(readBuffer,0,167);
  }
  public bool Send_Null_Request()
  {
  	 WriteData(null,0, 15);
      // The flag is read after WriteData returns, so it reflects any change made by that call.
      return boolConnected;
  }
}
