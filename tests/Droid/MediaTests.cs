/*
 * Drives the app through scripted device commands to check how photo, video and signature answers
 * are captured, titled, stored, viewed, replaced and deleted. Each test signs in and opens the
 * same inspection with Begin. It feeds generated PNG files to the camera or gallery command, then
 * checks both the rendered screen text and the media records on the current inspection's first
 * category. Stored turns a record's relative FilePath into the file under the test folder's files
 * directory, and Size reads that file's pixel dimensions back, so the assertions can compare
 * stored sizes with the expected scaling. The last test skips the screens and runs the resize
 * command directly against the storage service, changing the quality setting between calls.
 */
using System;
using System.IO;
using System.Linq;
using SkiaSharp;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.Features.QuestionMedia;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Xunit;

namespace Spotter.Tests.Droid
{
    /// <summary>
    /// xUnit runs tests that share a collection one after another. Every class here joins "Device",
    /// so no two tests ever touch the static App state or the process PATH at the same time.
    /// </summary>
    [Collection("Device")]
    public class MediaTests
    {
        /// <summary>
        /// Signs in and begins "Yard photos" from the Site Photos template (a photo question with
        /// titles required, a video question and a signature question), which opens it.
        /// </summary>
        private static Launcher.Device Begin(string folder, TextWriter output = null)
        {
            return DeviceFixture.Begin(DeviceFixture.SignIn("alice@example.com", "harbour1", folder: folder, output: output), 3, "Yard photos");
        }

        /// <summary>
        /// Reads through the static App.CurrentInspection, so it is valid only after Begin has
        /// opened the inspection. Index 0 is the photo question, 1 the video question and 2 the
        /// signature question, in the order the tests use them.
        /// </summary>
        private static Question Question(int index) => App.CurrentInspection.Categories[0].Questions[index];

        /// <summary>
        /// A PNG of that size, filled with one colour, in a new file.
        /// </summary>
        private static string Image(int width, int height)
        {
            // The "N" format gives 32 hex digits with no hyphens, so every call writes a new file.
            // The tests never delete these files, which lets the gallery test check that its
            // source file is still there afterwards.
            var path = Path.Combine(Path.GetTempPath(), $"spotter-photo-{Guid.NewGuid():N}.png");
            using (var bitmap = new SKBitmap(width, height))
            {
                // Erase fills every pixel with the one colour, so the image content has no bearing
                // on any size or pixel assertion.
                bitmap.Erase(SKColors.SteelBlue);
                using (var image = SKImage.FromBitmap(bitmap))
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                {
                    File.WriteAllBytes(path, data.ToArray());
                }
            }

            return path;
        }

        /// <summary>
        /// Files live under a "files" directory inside the test folder. The gallery test checks
        /// that they land in its "Media" subfolder.
        /// </summary>
        private static string Stored(string folder, QuestionMedia media) => Path.Combine(folder, "files", media.FilePath);

        private static string Size(string path)
        {
            // SKCodec reads only the image header for its Info, and the result is returned as
            // "WxH" so that assertions can compare strings such as "1500x1000".
            using (var codec = SKCodec.Create(path))
            {
                return $"{codec.Info.Width}x{codec.Info.Height}";
            }
        }

        [Fact]
        public void ATakenPhotoIsStoredAtTheTenantsQualityAsksForItsTitleAndOpensInTheViewer()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = Begin(folder))
            {
                device.Run("tap btnTake");
                device.Run("camera " + Image(3000, 2000));
                // Taking a photo on this question opens the title dialog straight away, because
                // the question requires titles.
                Assert.Contains("[dialog EditMediaTitleFragment]\n  lblHeader  TextView  \"Site photos\"\n  txtName  EditText  hint \"Title\"", device.Screen());
                device.Run("type txtName North fence");
                device.Run("tap btnSave");

                var screen = device.Screen();
                // The photo alone makes the question answered, giving 1 of the 3 questions.
                Assert.Contains("lblProgress  TextView  \"1 of 3 answered\"", screen);
                // A regex is used because the thumbnail's own pixel size is not fixed by this
                // test; only the title that follows it is.
                Assert.Matches(@"imgThumbnail  ImageView  image \d+x\d+\n  lblMediaTitle  TextView  ""North fence""", screen);
                var media = Question(0).Media.Single();
                Assert.Equal(MediaType.Photo, media.MediaType);
                Assert.NotEqual(Guid.Empty, media.ClientId);
                // A 3000x2000 capture is stored at 1500x1000, half of each side with the 3:2 ratio
                // kept. This matches what the resize test gets for the same input at "Fast".
                Assert.Equal("1500x1000", Size(Stored(folder, media)));

                device.Run("tap btnViewMedia");
                // The viewer shows the stored file at full size, 1500x1000, not the thumbnail.
                Assert.Contains("[dialog MediaViewerFragment]\n  lblHeader  TextView  \"North fence\"\n  layoutPreview  LinearLayout\n  imgMedia  MaxHeightImageView  image 1500x1000", device.Screen());
                device.Run("tap btnDone");
                // Done closes the viewer, and no dialog is left open.
                Assert.DoesNotContain("[dialog", device.Screen());
            }
        }

        [Fact]
        public void AChosenPhotoSmallerThanTheQualitysDimensionIsCopiedAtItsOwnSize()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = Begin(folder))
            {
                var image = Image(800, 600);
                device.Run("tap btnChoose");
                device.Run("gallery " + image);
                device.Run("type txtName Gate");
                device.Run("tap btnSave");

                Assert.Contains("lblMediaTitle  TextView  \"Gate\"", device.Screen());
                var stored = Stored(folder, Question(0).Media.Single());
                // An 800x600 image is below the scaling limit, so it is stored at its own size.
                Assert.Equal("800x600", Size(stored));
                Assert.StartsWith(Path.Combine(folder, "files", "Media"), stored);
                // The source image still exists after the save, so the chosen file is copied into
                // app storage rather than moved.
                Assert.True(File.Exists(image));
            }
        }

        [Fact]
        public void ATitleIsEditedAndARequiredOneCannotBeLeftEmpty()
        {
            using (var device = Begin(DeviceFixture.NewFolder()))
            {
                device.Run("tap btnTake");
                device.Run("camera " + Image(400, 300));
                // Saving with nothing typed is refused with the required-title message.
                device.Run("tap btnSave");
                Assert.Contains("MessageLabel  TextView  \"This question needs a title for each item. Please enter one and try again.\"", device.Screen());
                device.Run("tap CancelButton");
                // Cancelling the message and then the title dialog still keeps the photo, but
                // without a title, which is shown as "Title required".
                device.Run("tap btnCancel");
                Assert.Contains("lblMediaTitle  TextView  \"Title required\"", device.Screen());

                device.Run("tap btnEditTitle");
                device.Run("type txtName East wall");
                device.Run("tap btnSave");
                Assert.Contains("lblMediaTitle  TextView  \"East wall\"", device.Screen());
                Assert.Equal("East wall", Question(0).Media.Single().Title);
            }
        }

        [Fact]
        public void DeleteAsksFirstAndOnYesRemovesTheItemWithItsFile()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = Begin(folder))
            {
                device.Run("tap btnTake");
                device.Run("camera " + Image(400, 300));
                // Cancelling the title dialog keeps the item, so a record and its file exist for
                // the delete steps.
                device.Run("tap btnCancel");
                // The path is read before deleting because the record that holds it goes away on
                // delete.
                var stored = Stored(folder, Question(0).Media.Single());

                device.Run("tap btnDeleteMedia");
                Assert.Contains("MessageLabel  TextView  \"Delete this item and its file?\"", device.Screen());
                device.Run("tap CancelButton");
                // Cancelling the confirmation leaves the item in place.
                Assert.Single(Question(0).Media);

                device.Run("tap btnDeleteMedia");
                // ModalButton is the confirming choice. It removes the record, drops the progress
                // back to 0 and deletes the stored file.
                device.Run("tap ModalButton");
                var screen = device.Screen();
                Assert.DoesNotContain("lblMediaTitle", screen);
                Assert.Contains("lblProgress  TextView  \"0 of 3 answered\"", screen);
                Assert.Empty(Question(0).Media);
                Assert.False(File.Exists(stored));
            }
        }

        [Fact]
        public void AVideoClipIsAttachedOnceAndOpensInThePhonesPlayer()
        {
            // Collects the device's intent log lines so that the test can check which outside
            // activities the app launched.
            var output = new StringWriter();
            var clip = Path.Combine(Path.GetTempPath(), $"spotter-clip-{Guid.NewGuid():N}.mp4");
            // A file of a few bytes with an .mp4 name is enough here, since the test checks only
            // attachment and launching, not playback.
            File.WriteAllBytes(clip, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
            using (var device = Begin(DeviceFixture.NewFolder(), output))
            {
                // The "#2" suffix picks the second control on screen with that id, here the video
                // question's Take button.
                device.Run("tap btnTake#2");
                // The log shows that the app asked for video capture, and that the camera command
                // or back can answer it.
                Assert.Contains("* intent: android.media.action.VIDEO_CAPTURE (answer with camera FILE, or back)", output.ToString());
                device.Run("camera " + clip);

                var screen = device.Screen();
                // A video gets no title prompt and is labelled "Untitled video".
                Assert.Contains("lblMediaTitle  TextView  \"Untitled video\"", screen);
                // Both capture buttons hide once a clip is attached, so the question holds at most
                // one video.
                Assert.Contains("btnTake#2  Button  \"Take\"  hidden\n  btnChoose#2  Button  \"Choose\"  hidden", screen);
                Assert.Contains("lblProgress  TextView  \"1 of 3 answered\"", screen);
                Assert.Equal(MediaType.Video, Question(1).Media.Single().MediaType);

                device.Run("tap btnViewMedia");
                // Viewing a video hands the stored file under files/Media to an outside VIEW
                // intent instead of opening the in-app viewer.
                Assert.Matches(@"\* intent: VIEW file://\S+/files/Media/\S+\.mp4\n", output.ToString());
            }
        }

        [Fact]
        public void ASignatureIsDrawnShownReplacedWithItsFileAndRemoved()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = Begin(folder))
            {
                device.Run("tap btnSign");
                device.Run("tap btnDone");
                // Done with no stroke is refused.
                Assert.Contains("MessageLabel  TextView  \"Please sign before tapping Done.\"", device.Screen());
                device.Run("tap CancelButton");
                // Draws one stroke through the three listed points on the signature pad.
                device.Run("draw viewSignature 10,10 200,120 400,40");
                device.Run("tap btnDone");

                var screen = device.Screen();
                // The signature is saved as a 600x200 image, and the buttons switch to "Sign
                // again" and "Remove".
                Assert.Contains("imgSignature  ImageView  image 600x200\n  btnSign  Button  \"Sign again\"\n  btnRemoveSignature  Button  \"Remove\"\n", screen);
                Assert.Contains("lblProgress  TextView  \"1 of 3 answered\"", screen);
                var first = Stored(folder, Question(2).Media.Single());
                using (var drawn = SKBitmap.Decode(first))
                {
                    // Point (200,120) lies on the drawn stroke, so it is dark; (500,180) is away
                    // from every point of the stroke, so it keeps the light background.
                    Assert.True(drawn.GetPixel(200, 120).Red < 128);
                    Assert.True(drawn.GetPixel(500, 180).Red > 200);
                }

                device.Run("tap btnSign");
                device.Run("draw viewSignature 50,150 550,150");
                device.Run("tap btnDone");
                var second = Stored(folder, Question(2).Media.Single());
                // Signing again writes a new file under a different path and deletes the old one.
                Assert.NotEqual(first, second);
                Assert.False(File.Exists(first));

                device.Run("tap btnRemoveSignature");
                screen = device.Screen();
                // Remove hides the image, deletes the file and clears the answer, so the progress
                // returns to 0.
                Assert.Contains("imgSignature  ImageView  hidden\n  btnSign  Button  \"Sign\"\n  btnRemoveSignature  Button  \"Remove\"  hidden", screen);
                Assert.Contains("lblProgress  TextView  \"0 of 3 answered\"", screen);
                Assert.False(File.Exists(second));
            }
        }

        [Fact]
        public void ACaptureCancelledWithBackLeavesTheQuestionAsItWasAndTheCameraThenRefuses()
        {
            using (var device = Begin(DeviceFixture.NewFolder()))
            {
                var before = device.Screen();
                device.Run("tap btnTake");
                // Back cancels the pending capture without adding anything, so the whole screen
                // text is unchanged.
                device.Run("back");
                Assert.Equal(before, device.Screen());
                Assert.Empty(Question(0).Media);
                // Run returns the command's output. Once the capture is cancelled nothing is
                // waiting for a photo, so the camera command fails.
                Assert.Equal("error: the camera has nothing to answer\n", device.Run("camera " + Image(400, 300)));
            }
        }

        [Fact]
        public void ResizingScalesAPhotoDownToTheQualitysDimensionAndLeavesASmallerOneAsItIs()
        {
            var folder = DeviceFixture.NewFolder();
            // Starts the app without signing in; the services are used directly instead of through
            // screens.
            using (DeviceFixture.Start(folder))
            {
                var storage = App.Resolve<IFileStorageService>();
                var mediator = App.Resolve<IAsyncMediator>();
                string Resized(string quality, int width, int height)
                {
                    // The PhotoQuality value is set before each file is saved and resized, so each
                    // call runs under the quality it names.
                    App.Resolve<IKeyValueStorageService>().Store("PhotoQuality", quality);
                    string path;
                    using (var file = File.OpenRead(Image(width, height)))
                    {
                        // Save returns a path relative to storage, which both the command and
                        // GetFullPath take.
                        path = storage.Save(file, "Media", Guid.NewGuid() + ".png");
                    }

                    // Wait blocks until the async command finishes, so Size reads the rewritten
                    // file and not the original.
                    mediator.ExecuteAsync(new ResizeImageCommand { FilePath = path }).Wait();
                    return Size(storage.GetFullPath(path));
                }

                // At "Fast" 3000x2000 becomes 1500x1000, and at "Good" 5000x3000 becomes
                // 2500x1500. Both are halved with the ratio kept, while 800x600 is already under
                // the Fast limit and stays as it is.
                Assert.Equal("1500x1000", Resized("Fast", 3000, 2000));
                Assert.Equal("2500x1500", Resized("Good", 5000, 3000));
                Assert.Equal("800x600", Resized("Fast", 800, 600));
            }
        }
    }
}
