/*
 * Renders a square image from a dedicated camera into an offscreen texture, writes it under the
 * persistent data path and opens the native share dialog with localised text. Start allocates the
 * textures, points the camera at the render texture and disables the camera and canvas.
 * ShareScreenshot starts a coroutine that enables them and shows the vehicle trail, waits, renders
 * and reads the pixels, then disables them again. It then saves the file and shares it once the
 * file exists.
 */
using System.Collections;
using System.IO;
using I2.Loc;
using UnityEngine;

public class NativeShareScreenShot : MonoBehaviour
{
    [SerializeField]
    private Camera m_renderCamera;

    [SerializeField]
    private GameObject m_renderCanvas;

    [SerializeField]
    private VehicleSkinMediator m_vehicleSkinMediator;

    [SerializeField]
    private LocalizedString m_shareText;

    [SerializeField]
    private LocalizedString m_chooserText;

    [SerializeField]
    private LocalizedString m_shareSubject;

    private string m_screenshotName;
    private RenderTexture m_renderedTexture;
    private Sprite m_sprite;
    private Texture2D m_texture2D;

    [SerializeField]
    private float m_waitForScreenshotSeconds = 1;

    [SerializeField]
    private int m_imageDimension = 1080;

    public void ShareScreenshot()
    {
        StartCoroutine(RenderScreenshot());
    }

     void Start()
     {
         // Both textures are m_imageDimension square, for example 1080x1080, and the read
         // rectangle below uses the same size, so the three must stay equal.
         m_texture2D = new Texture2D(m_imageDimension, m_imageDimension, TextureFormat.ARGB32, false);
         m_renderedTexture = new RenderTexture(m_imageDimension, m_imageDimension, 32);
         m_renderedTexture.Create();

         // An aspect of 1 matches the square target, so the render is not stretched.
         m_renderCamera.aspect = 1.0f;
         m_renderCamera.targetTexture = m_renderedTexture;

         m_screenshotName = GameConstants.SCREENSHOT_FILE_NAME;
         SetRenderElementsActive(false);
     }

     IEnumerator RenderScreenshot()
     {
         SetRenderElementsActive(true);
         m_vehicleSkinMediator.ShowTrail();

         // The delay gives the newly enabled canvas and the trail time to appear before the
         // capture.
         yield return new WaitForSeconds(m_waitForScreenshotSeconds);

         m_renderCamera.Render();

         // ReadPixels copies from the active render texture, so it must be set first and cleared
         // afterwards.
         RenderTexture.active = m_renderedTexture;
         m_texture2D.ReadPixels(new Rect(0, 0, m_imageDimension, m_imageDimension), 0, 0);
         m_texture2D.Apply();

         RenderTexture.active = null;

         m_renderedTexture.DiscardContents();
         m_renderedTexture.Release();

         SetRenderElementsActive(false);
         SaveToDisk(m_texture2D);
     }

     void SaveToDisk(Texture2D a_texture2D)
     {
         string screenShotPath = Application.persistentDataPath + "/" + m_screenshotName;

         // The previous screenshot is removed first, so the existence poll in DelayedShareImage
         // cannot succeed on the old file.
         if (File.Exists(screenShotPath))
         {
             File.Delete(screenShotPath);
         }

         TextureUtil.SaveTexture2D( a_texture2D, screenShotPath);
         StartCoroutine(DelayedShareImage(screenShotPath));
     }

     IEnumerator DelayedShareImage(string a_screenShotPath)
     {
         // Polls every 0.05 seconds. If the file never appears, this keeps waiting and the share
         // is never opened.
         while (!File.Exists(a_screenShotPath))
         {
             yield return new WaitForSeconds(0.05f);
         }

         NativeShareImage(a_screenShotPath);
     }

     private void NativeShareImage(string a_screenShotPath)
     {
         Debug.Log("Native Share - body: " + (string)m_shareText + " filepath: " + a_screenShotPath + " url: ''  m_shareSubject: " + (string)m_shareSubject + "mimeType: image/png Chooser: true Chooser Text: " + (string)m_chooserText);

         // Arguments are passed in the same order as the log line above: body, file path, empty
         // url, subject, PNG mime type, chooser flag and chooser title.
         NativeShare.Share((string)m_shareText, a_screenShotPath, string.Empty , (string)m_shareSubject , "image/png", true, (string)m_chooserText);
     }

     void SetRenderElementsActive(bool a_isActive)
     {
         m_renderCamera.enabled = a_isActive;
         m_renderCanvas.SetActive(a_isActive);
     }
}
