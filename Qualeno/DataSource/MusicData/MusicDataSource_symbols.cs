/*
 * Declares the music data source's shared contract: a search condition made of a type plus a list
 * of strings, base collections for channels and musics, event argument types that report audio
 * load progress, and interfaces for channel and music data. A loader reports progress through
 * AudioLoadHandler, which exposes three events (start, loading, end) backed by delegate fields.
 * Each event passes an AudioLoadEventArgs subclass that carries either a channel or a music item
 * along with its counters. The two enums classify codecs and browsing categories. Every
 * IDisposable type here follows the Dispose(true) then GC.SuppressFinalize pattern.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Qualeno.DataSource.MusicData
{
/// <summary>
/// Holds one query criterion; the list lets one condition carry several string values for the same
/// SearchConditionType.
/// </summary>
public class SearchCondition : IDisposable
{
private SearchConditionType m_Type;
/// <summary>
/// Assigned once at construction and never replaced, so Value never returns null.
/// </summary>
private IList<string> m_Value = new List<string>();
public SearchCondition()
{
}

private void ReleaseManaged()
{
			ReleaseItems();
}

/// <summary>
/// Only disposes the list if its runtime type implements IDisposable; the default
/// List&lt;string&gt; does not, so the cast yields null and nothing is released.
/// </summary>
private void ReleaseItems()
{
			foreach (string item in m_Value)
			{
			}
			IDisposable disposable = m_Value as IDisposable;
			if (disposable != null)
			{
			disposable.Dispose();
			}
}

/// <summary>
/// Appends in call order without checking, so duplicates and null strings are kept as separate
/// entries.
/// </summary>
public void AddItem(string value)
{
			m_Value.Add(value);
			return;
}

public SearchConditionType Type
{
get
{
			SearchConditionType type = m_Type;
			return type;
}
set
{
			m_Type = value;
			return;
}
}

/// <summary>
/// Returns the live list rather than a copy, so callers who add or remove through it change this
/// condition directly.
/// </summary>
public IList<string> Value
{
get
{
			IList<string> items = m_Value;
			return items;
}
}

/// <summary>
/// Both branches end in ReleaseItems, since ReleaseManaged only forwards to it.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
			if (disposing)
			{
			ReleaseManaged();
			}
			else
			{
			ReleaseItems();
			}
			return;
}

public void Dispose()
{
			Dispose(true);
			GC.SuppressFinalize(this);
			return;
}
}
}
namespace Qualeno.DataSource.MusicData
{
/// <summary>
/// Marks the indexer inherited from ReadOnlyCollection, named Item, as the default member for
/// reflection-based callers.
/// </summary>
[DefaultMember("Item")]
public abstract class IChannelDataCollection :ReadOnlyCollection<IChannelData> 
{
public IChannelDataCollection(IList<IChannelData> list) : base(list)
{
}

/// <summary>
/// Returns null for any index, in range or not; subclasses must override it to return a real
/// element.
/// </summary>
public virtual IChannelData GetIChannelData(int index)
{
			IChannelData channelData = null;
			return channelData;
}
}
}
namespace Qualeno.DataSource.MusicData
{
[DefaultMember("Item")]
public abstract class IMusicDataCollection :ObservableCollection<IMusicData> 
{
/// <summary>
/// Each concrete collection decides what kind of copy to produce; the flag is passed through
/// unchanged.
/// </summary>
public abstract IMusicDataCollection Clone([MarshalAs(UnmanagedType.U1)] bool IsDept);

public IMusicDataCollection()
{
}
}
}
namespace Qualeno.DataSource.MusicData
{
/// <summary>
/// Progress counters are protected fields so that subclasses created by the loader can fill them
/// in; outside code gets read-only getters except for Cancel and ChannelBit.
/// </summary>
public abstract class AudioLoadEventArgs : IDisposable
{
protected uint m_Total;
protected uint m_ReadedNum;
protected bool m_Cancel;
protected ulong m_ChannelBit;
private void ReleaseManaged()
{
}

public uint Total
{
get
{
			uint total = m_Total;
			return total;
}
}

public uint ReadedNum
{
get
{
			uint readedNum = m_ReadedNum;
			return readedNum;
}
}

/// <summary>
/// Settable by event subscribers; the U1 marshalling makes the bool travel as a single byte.
/// </summary>
public bool Cancel
{
[return: MarshalAs(UnmanagedType.U1)]
get
{
			bool cancel = m_Cancel;
			return cancel;
}
[param: MarshalAs(UnmanagedType.U1)]
set
{
			m_Cancel = value;
			return;
}
}

/// <summary>
/// Uses the same 64-bit ulong type as IChannelData.ChannelBit.
/// </summary>
public ulong ChannelBit
{
get
{
			ulong channelBit = m_ChannelBit;
			return channelBit;
}
set
{
			m_ChannelBit = value;
			return;
}
}

public AudioLoadEventArgs()
{
}

protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
			if (disposing)
			{
			ReleaseManaged();
			}
			return;
}

public void Dispose()
{
			Dispose(true);
			GC.SuppressFinalize(this);
			return;
}
}
}
namespace Qualeno.DataSource.MusicData
{
/// <summary>
/// Progress arguments for loading a single channel, exposed through Channel.
/// </summary>
public abstract class ChannelDataLoadEventArgs : AudioLoadEventArgs
{
protected IChannelData m_ChannelData;
private void ReleaseChannelData()
{
}

public IChannelData Channel
{
get
{
			IChannelData channelData = m_ChannelData;
			return channelData;
}
}

public ChannelDataLoadEventArgs()
{
}

/// <summary>
/// The finally block runs base cleanup even if ReleaseChannelData throws; when disposing is false
/// only the base path runs.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
			if (disposing)
			{
			try {
			ReleaseChannelData();
			} finally {
			base.Dispose(true);
			}
			}
			else
			{
			base.Dispose(false);
			}
			return;
}
}
}
namespace Qualeno.DataSource.MusicData
{
/// <summary>
/// Same layout as ChannelDataLoadEventArgs, but it carries an IMusicData item instead of a channel.
/// </summary>
public abstract class MusicLoadEventArgs : AudioLoadEventArgs
{
protected IMusicData m_MusicData;
private void ReleaseMusicData()
{
}

public IMusicData Music
{
get
{
			IMusicData musicData = m_MusicData;
			return musicData;
}
}

public MusicLoadEventArgs()
{
}

protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
			if (disposing)
			{
			try {
			ReleaseMusicData();
			} finally {
			base.Dispose(true);
			}
			}
			else
			{
			base.Dispose(false);
			}
			return;
}
}
}
namespace Qualeno.DataSource.MusicData
{
/// <summary>
/// Keeps one multicast delegate per load phase; subscribers attach through the public events, and
/// the loader fires them through the raise_ methods.
/// </summary>
public sealed class AudioLoadHandler : IDisposable
{
private AudioLoadStartHandler m_LoadStartHandler;
private AudioLoadEndHandler m_LoadEndHandler;
private AudioLoadingHandler m_LoadingHandler;

public AudioLoadHandler()
{
}

private void ReleaseManaged()
{
}

private void ReleaseUnmanaged()
{
}

/// <summary>
/// Forwards to the private event, whose accessors update the delegate field under a lock.
/// </summary>
public event AudioLoadStartHandler OnLoadStart
{
add { this.m_OnLoadStart += value; }
remove { this.m_OnLoadStart -= value; }
}
[SpecialName()]
public void raise_OnLoadStart(object Sender, AudioLoadEventArgs Param)
{
			raise_m_OnLoadStart(this, Param);
			return;
}
public event AudioLoadEndHandler OnLoadEnd
{
add { this.m_OnLoadEnd += value; }
remove { this.m_OnLoadEnd -= value; }
}
[SpecialName()]
public void raise_OnLoadEnd(object Sender, AudioLoadEventArgs Param)
{
			raise_m_OnLoadEnd(this, Param);
			return;
}
public event AudioLoadingHandler OnLoading
{
add { this.m_OnLoading += value; }
remove { this.m_OnLoading -= value; }
}
[SpecialName()]
public void raise_OnLoading(object Sender, AudioLoadEventArgs Param)
{
			raise_m_OnLoading(this, Param);
			return;
}
/// <summary>
/// Synchronized accessors lock on this instance, so concurrent subscribe and unsubscribe calls
/// cannot lose an update to the combined delegate.
/// </summary>
private event AudioLoadStartHandler m_OnLoadStart
{
[MethodImpl(MethodImplOptions.Synchronized)]
add
{
			m_LoadStartHandler = (AudioLoadStartHandler)Delegate.Combine(m_LoadStartHandler, value);
			return;
}
[MethodImpl(MethodImplOptions.Synchronized)]
remove
{
			m_LoadStartHandler = (AudioLoadStartHandler)Delegate.Remove(m_LoadStartHandler, value);
			return;
}
}
/// <summary>
/// Reads the field into a local first, so a concurrent remove that sets the field to null cannot
/// cause a null call between the check and Invoke; with no subscribers the call does nothing.
/// </summary>
[SpecialName()]
protected void raise_m_OnLoadStart(object value0, AudioLoadEventArgs value1)
{
			AudioLoadStartHandler handler = null;
			handler = m_LoadStartHandler;
			if (handler != null)
			{
			handler.Invoke(value0, value1);
			}
			return;
}
private event AudioLoadEndHandler m_OnLoadEnd
{
[MethodImpl(MethodImplOptions.Synchronized)]
add
{
			m_LoadEndHandler = (AudioLoadEndHandler)Delegate.Combine(m_LoadEndHandler, value);
			return;
}
[MethodImpl(MethodImplOptions.Synchronized)]
remove
{
			m_LoadEndHandler = (AudioLoadEndHandler)Delegate.Remove(m_LoadEndHandler, value);
			return;
}
}
[SpecialName()]
protected void raise_m_OnLoadEnd(object value0, AudioLoadEventArgs value1)
{
			AudioLoadEndHandler handler = null;
			handler = m_LoadEndHandler;
			if (handler != null)
			{
			handler.Invoke(value0, value1);
			}
			return;
}
private event AudioLoadingHandler m_OnLoading
{
[MethodImpl(MethodImplOptions.Synchronized)]
add
{
			m_LoadingHandler = (AudioLoadingHandler)Delegate.Combine(m_LoadingHandler, value);
			return;
}
[MethodImpl(MethodImplOptions.Synchronized)]
remove
{
			m_LoadingHandler = (AudioLoadingHandler)Delegate.Remove(m_LoadingHandler, value);
			return;
}
}
[SpecialName()]
protected void raise_m_OnLoading(object value0, AudioLoadEventArgs value1)
{
			AudioLoadingHandler handler = null;
			handler = m_LoadingHandler;
			if (handler != null)
			{
			handler.Invoke(value0, value1);
			}
			return;
}
/// <summary>
/// The else branch is reached only through an explicit Dispose(false) call, since the class is
/// sealed and the public Dispose always passes true.
/// </summary>
protected void Dispose ([MarshalAs (UnmanagedType.U1) ] bool disposing)
{
			if (disposing)
			{
			ReleaseManaged();
			}
			else
			{
			ReleaseUnmanaged();
			}
			return;
}

public void Dispose()
{
Dispose (true) ;
GC.SuppressFinalize (this) ;
return;
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
/// <summary>
/// Values fall into ranges: 0 and 1 for unknown and undefined, 256 upward for audio, 512 upward for
/// photo, and 768 upward for video.
/// </summary>
public enum AudioCodecType 
{
Codec_Video_AVC = 780,
Codec_Video_DIB = 779,
Codec_Video_MSVC = 778,
Codec_Video_RLE = 777,
Codec_Video_IYUV = 776,
Codec_Video_IndeoVideo = 775,
Codec_Video_Cinepack = 774,
Codec_Video_DV = 773,
Codec_Video_WMV = 772,
Codec_Video_DIVX = 771,
Codec_Video_MPEG4V = 770,
Codec_Video_MPEG2V = 769,
Codec_Video_MPEG1V = 768,
Codec_Photo_YCbCr = 517,
Codec_Photo_GrayScale = 516,
Codec_Photo_YUV420 = 515,
Codec_Photo_CLUT = 514,
Codec_Photo_JPEG = 513,
Codec_Photo_RGB = 512,
Codec_Audio_AACSBR = 280,
Codec_Audio_ATRAC_SLL_ATX = 279,
Codec_Audio_ATRAC_SLL_AT3 = 278,
Codec_Audio_ATRAC_LL = 277,
Codec_Audio_SDDS = 276,
Codec_Audio_DTS = 275,
Codec_Audio_DSDRaw = 274,
Codec_Audio_WMALossless = 273,
Codec_Audio_ATRAC3plus = 272,
Codec_Audio_ADPCM_G726 = 271,
Codec_Audio_ATRAC3 = 270,
Codec_Audio_WMF = 269,
Codec_Audio_ATRAC = 268,
Codec_Audio_RealG2 = 267,
Codec_Audio_TwinVQ = 266,
Codec_Audio_MPEG2L3HR = 265,
Codec_Audio_MPEG2L12HR = 264,
Codec_Audio_MPEG1L3 = 263,
Codec_Audio_MPEG1L12 = 262,
Codec_Audio_AC3 = 261,
Codec_Audio_AACMP4 = 260,
Codec_Audio_AACSSR = 259,
Codec_Audio_AAC = 258,
Codec_Audio_AACLC = 257,
Codec_Audio_PCM = 256,
Codec_Undefined = 1,
Codec_Unknown = 0,

}
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
/// <summary>
/// All three load delegates share this signature, so the same AudioLoadEventArgs instance type can
/// be passed to any phase.
/// </summary>
public delegate void AudioLoadEndHandler (object Sender, AudioLoadEventArgs Param);
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
public delegate void AudioLoadStartHandler (object Sender, AudioLoadEventArgs Param);
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
public delegate void AudioLoadingHandler (object Sender, AudioLoadEventArgs Param);
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
/// <summary>
/// Values start at zero with ct_Channel, so a default-initialized CategoryType is ct_Channel.
/// </summary>
public enum CategoryType 
{
ct_Album = 2,
ct_Artist = 1,
ct_Channel = 0,

}
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
/// <summary>
/// Read-only view of one channel and its music list; MusicsLoaded is the only member callers can
/// write.
/// </summary>
public interface IChannelData :IMusicProperty
{
uint ChannelId {
get ;} 

ulong ChannelBit {
get ;} 

string Description {
get ;} 

IMusicDataCollection Musics {
get ;} 

bool HasMusic {
[return: MarshalAs
(UnmanagedType.U1)]get ;} 

uint MusicCount {
get ;} 

/// <summary>
/// Settable so the loader can mark the Musics collection as filled after loading.
/// </summary>
bool MusicsLoaded {
[return: MarshalAs(UnmanagedType.U1)]get ;
[param: MarshalAs(UnmanagedType.U1)]set ;} 
}
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
/// <summary>
/// Lets an object take on an existing IChannelData through AttachChannelData and expose its ID and
/// music collection.
/// </summary>
public interface IChannelDataEx {
uint ChannelID {
get ;} 

IMusicDataCollection MusicCollection {
get ;} 

void AttachChannelData( IChannelData channelData) ;
}
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
/// <summary>
/// Callback contract for collection clear and add notifications; neither method receives the
/// affected items.
/// </summary>
public interface ICollectionChangeEvent {
void OnClear () ;

void OnAdd () ;
}
}
}
}
namespace Qualeno
{
namespace DataSource
{
namespace MusicData
{
/// <summary>
/// Read-only track metadata; because it extends INotifyPropertyChanged, implementers can announce
/// when these values change.
/// </summary>
public interface IMusicData :INotifyPropertyChanged
{string MusicName {
get ;} 

string Artist {
get ;} 

string Filename {
get ;} 

string Album {
get ;} 

IChannelDataCollection Channels {
get ;} 

int TrackNum {
get ;} 

double Duration {
get ;} 

bool Protected {
[return: MarshalAs
(UnmanagedType.U1)]get ;} 

AudioCodecType CodecAudioType {
get ;} 

string ThumbnailPath {
get ;} 
}
}
}
}
