using System.Net.Http.Headers;
using Microsoft.Maui.Media;

namespace ObleVel
{
    /// <summary>Sends the photo of a cost receipt to the app API.</summary>
    public class CostService
    {
        public static CostService Default { get; } = new CostService();

        /// <summary>Lets the user pick a photo and uploads it; false when none was picked or the API refused it.</summary>
        public async Task<bool> UploadReceipt()
        {
            FileResult photo = await MediaPicker.Default.PickPhotoAsync();
            if (photo == null)
                return false;

            using HttpClient client = new HttpClient();
            using MultipartFormDataContent content = new MultipartFormDataContent();
            StreamContent file = new StreamContent(File.OpenRead(photo.FullPath));
            file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            content.Add(new StringContent(Constants.APIKey), "code");
            content.Add(new StringContent(await Methods.UserToken()), "usertoken");
            content.Add(file, "receipt", photo.FileName);
            var response = await client.PostAsync(Constants.APIBaseUrl + "api/receipts", content);
            return response.IsSuccessStatusCode;
        }
    }
}
