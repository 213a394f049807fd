/*
 * Plays short sounds over a fixed pool of five framework media players so that several can
 * overlap. Each channel has a busy flag at the same index in a parallel list. Setting Source, or
 * calling SetSource directly, claims the lowest free channel, marks it busy and starts playback
 * there. The ended and failed handlers clear that channel's flag so later requests can reuse it,
 * and a request that finds every flag set is dropped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

namespace Crossfader
{
    public partial class MediaElement : UserControl
    {
        #region Private Variables

        /// <summary>
        /// One flag per channel, at the same index as ChannelCollection; a flag stays true from the
        /// moment a sound is assigned until an ended or failed handler clears it.
        /// </summary>
        private ObservableCollection<bool> IsChannelBusy = new ObservableCollection<bool>();
        /// <summary>
        /// Must equal the number of channels added in the constructor, because it sizes
        /// IsChannelBusy and bounds the scan that indexes both lists.
        /// </summary>
        private int ChannelCollectionCount = 5;
        private ObservableCollection<System.Windows.Controls.MediaElement> ChannelCollection = new ObservableCollection<System.Windows.Controls.MediaElement>();

        #endregion

        #region Public Variables, Properties

        public static readonly DependencyProperty AutoPlayProperty = DependencyProperty.Register("AutoPlay", typeof(bool), typeof(MediaElement), new PropertyMetadata(new PropertyChangedCallback(OnAutoPlayChanged)));
        /// <summary>
        /// The callback runs only when the value actually changes, so assigning the same path twice
        /// in a row plays it once; calling SetSource directly replays it.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(string), typeof(MediaElement), new PropertyMetadata(new PropertyChangedCallback(OnSourceChanged)));

        public MediaElement()
        {
            // Required to initialize variables
            InitializeComponent();
            // Order matters: a channel's position here is the index that the busy flags and the
            // Tag-based handlers use for it.
            ChannelCollection.Add(Channel1Base);
            ChannelCollection.Add(Channel2Base);
            ChannelCollection.Add(Channel3Base);
            ChannelCollection.Add(Channel4Base);
            ChannelCollection.Add(Channel5Base);
            for (int i = 0; i < ChannelCollectionCount; i++)
            {
                IsChannelBusy.Add(false);
            }
        }
        public bool AutoPlay
        {
            get
            {
                return (bool)GetValue(AutoPlayProperty);
            }
            set
            {
                SetValue(AutoPlayProperty, value);
            }
        }

        private static void OnAutoPlayChanged(DependencyObject DpObj, DependencyPropertyChangedEventArgs e)
        {
        }

        public string Source
        {
            get
            {
                return (string)GetValue(SourceProperty);
            }
            set
            {
                SetValue(SourceProperty, value);
            }
        }

        private static void OnSourceChanged(DependencyObject DpObj, DependencyPropertyChangedEventArgs e)
        {
            MediaElement Ctrl = DpObj as MediaElement;
            if (Ctrl != null)
            {
                // Reads the new value back through the property and routes it into the channel
                // scan.
                Ctrl.SetSource(Ctrl.Source);
            }
        }
        #endregion

        #region UserMethods

        /// <summary>
        /// Scans channels from 0 upward and takes the first free one, marking it busy before
        /// playing. When it passes the last index every channel is busy, and the sound is not played.
        /// </summary>
        public void SetSource(string NewUri)
        {
            int i = 0;
            while (i > -1)
            {
                if (i <= (ChannelCollectionCount - 1))
                {
                    // For flags [true, true, false, true, false] the scan skips 0 and 1 and claims
                    // channel 2.
                    if (IsChannelBusy[i] == false)
                    {
                        // The flag is set before playback starts, so a later SetSource call treats
                        // the channel as taken even while its clip is still opening.
                        IsChannelBusy[i] = true;
                        SetSource(NewUri, ChannelCollection[i]);
                        i = -1;
                        return;
                    }
                    i++;
                }
                else
                {
                    // Every channel is busy, so the scan ends here.
                    i = -1;
                }
            }
        }

        private void SetSource(string NewUri, System.Windows.Controls.MediaElement ChannelBase)
        {
            // The path is resolved relative to the application, in the form "Audio/tone1.mp3".
            Uri soundPath = new Uri(NewUri, UriKind.Relative);
            ChannelBase.Source = soundPath;
            // AutoPlay plus Play makes the clip start once the new source opens.
            ChannelBase.AutoPlay = true;
            ChannelBase.Play();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Frees the channel when its source cannot be played, so a failed clip does not hold the
        /// slot. This relies on the channel's Tag holding its zero-based index as text, such as
        /// "3"; int.Parse throws on a missing or non-numeric Tag.
        /// </summary>
        private void ChannelBase_MediaFailed(object sender, System.Windows.ExceptionRoutedEventArgs e)
        {
            System.Windows.Controls.MediaElement FailedChannelBase = (System.Windows.Controls.MediaElement)sender;
            string ChannelTag = (string)FailedChannelBase.Tag;
            int Channel = int.Parse(ChannelTag);
            IsChannelBusy[Channel] = false;
        }

        /// <summary>
        /// Uses the same Tag lookup as the failure handler to free the channel when its clip ends
        /// normally.
        /// </summary>
        private void ChannelBase_MediaEnded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MediaElement FinishedChannelBase = (System.Windows.Controls.MediaElement)sender;
            string ChannelTag = (string)FinishedChannelBase.Tag;
            int Channel = int.Parse(ChannelTag);
            IsChannelBusy[Channel] = false;
        }

        /// <summary>
        /// Clears a fixed slot, 0 here, without reading Tag; the four handlers below do the same
        /// for slots 1 to 4.
        /// </summary>
        private void MediaElement_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[0] = false;
        }

        private void MediaElement1_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[1] = false;
        }

        private void MediaElement2_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[2] = false;
        }

        private void MediaElement3_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[3] = false;
        }

        private void MediaElement4_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[4] = false;
        }
        #endregion
    }
}
