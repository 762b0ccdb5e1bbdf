/*
 * Loads slider, fade-out and fade-in key-frame animations from a XAML resource dictionary file
 * once, and hands them out through a lazily created shared instance. The constructor reads the
 * file, looks up each animation by its key and keeps the first key frame of the slider animation.
 * MoveTo later rewrites that key frame's value. Load failures are only logged, so any animation
 * property may be null and callers have to check.
 */
namespace PbCore
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Xml;

    public class AnimationManager
    {
        #region Members

        /// <summary>
        /// These are the keys looked up in the loaded dictionary. Each must name a
        /// DoubleAnimationUsingKeyFrames; a missing key or a different type leaves the matching
        /// field null.
        /// </summary>
        private const string SLIDER_ANI_KEY = "sliderAnimation";
        private const string FADE_OUT_ANI_KEY = "fadeOutAnimation";
        private const string FADE_IN_ANI_KEY = "fadeInAnimation";

        /// <summary>
        /// Animations file path
        /// </summary>
        private const string _animationFilePath = @"FrameUI\Animation\Animations.xml";

        private static AnimationManager _instance;

        /// <summary>
        /// Holds the last value given to MoveTo, even when no key frame was found to receive it.
        /// </summary>
        private double _moveTo;

        private DoubleAnimationUsingKeyFrames _sliderAnimation;

        private DoubleAnimationUsingKeyFrames _fadeOutAnimation;

        private DoubleAnimationUsingKeyFrames _fadeInAnimation;

        /// <summary>
        /// This is the first key frame of the slider animation as loaded by the constructor. MoveTo
        /// writes into it, and assigning SliderAnimation later does not change which frame this is.
        /// </summary>
        private DoubleKeyFrame _doubleKeyFrame;

        private bool _isShowAnimation = true;

        /// <summary>
        /// Animation ResourceDictionary
        /// </summary>
        private ResourceDictionary _animationResourceDictionary;

        #endregion

        /// <summary>
        /// Get instance for AnimationManager
        /// Single instance mode
        /// </summary>
        public static AnimationManager Instance
        {
            get
            {
                // The null check and the creation run under one lock, so concurrent first callers
                // build a single instance. The constructor, file load included, runs inside the
                // lock.
                lock (typeof(AnimationManager).FullName)
                {
                    if (_instance == null)
                    {
                        _instance = new AnimationManager();
                    }
                }

                return _instance;
            }
        }

        private AnimationManager()
        {
            using (LogFuncHelper lfh = new LogFuncHelper())
            {
                try
                {
                    // The path is relative, so it resolves against the process's current
                    // directory. An exception here or in any later step skips the remaining
                    // lookups and leaves those fields null. For example, a slider animation with
                    // no key frames throws at KeyFrames[0], and the fade animations are then never
                    // read.
                    _animationResourceDictionary = (ResourceDictionary)XamlReader.Load(XmlReader.Create(_animationFilePath));
                    lfh.LogNormal("Load suc.");

                    _sliderAnimation = _animationResourceDictionary[SLIDER_ANI_KEY] as DoubleAnimationUsingKeyFrames;
                    if (_sliderAnimation != null)
                    {
                        lfh.LogNormal("Load animation suc.");
                        _doubleKeyFrame = _sliderAnimation.KeyFrames[0];
                    }

                    if (_doubleKeyFrame != null)
                    {
                        lfh.LogNormal("Get EasingDoubleKeyFrame suc.");
                    }

                    _fadeOutAnimation = _animationResourceDictionary[FADE_OUT_ANI_KEY] as DoubleAnimationUsingKeyFrames;
                    _fadeInAnimation = _animationResourceDictionary[FADE_IN_ANI_KEY] as DoubleAnimationUsingKeyFrames;
                }
                catch
                {
                    lfh.LogError("Load animation failed.");
                }
            }
        }

        /// <summary>
        /// The flag is only stored; nothing in this class reads it.
        /// </summary>
        public bool IsShowAnimation
        {
            get
            {
                return _isShowAnimation;
            }

            set
            {
                _isShowAnimation = value;
            }
        }

        public double MoveTo
        {
            get
            {
                return _moveTo;
            }

            set
            {
                _moveTo = value;
                if (_doubleKeyFrame != null)
                {
                    // This mutates the shared animation object itself, so every holder of
                    // SliderAnimation gets the new key frame value.
                    _doubleKeyFrame.Value = value;
                }
            }
        }

        public DoubleAnimationUsingKeyFrames SliderAnimation
        {
            get
            {
                return _sliderAnimation;
            }

            set
            {
                _sliderAnimation = value;
            }
        }

        public DoubleAnimationUsingKeyFrames FadeOutAnimation
        {
            get
            {
                return _fadeOutAnimation;
            }

            set
            {
                _fadeOutAnimation = value;
            }
        }

        public DoubleAnimationUsingKeyFrames FadeInAnimation
        {
            get
            {
                return _fadeInAnimation;
            }

            set
            {
                _fadeInAnimation = value;
            }
        }
    }
}
