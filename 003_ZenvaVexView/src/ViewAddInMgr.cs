/*
 * Add-in factory that builds one of four view types, chosen by a ViewInfo's type name. Each view
 * is created either with freshly named default properties when no stream is given, or with
 * properties deserialized from the stream. New views get a running number per counter key, kept in
 * a SortedList, which gives names like "Research 1" and "Research 2". GetViewList offers only the
 * rich text view, whatever data type name it is given. StdDemoRichTextProp is the serializable
 * property class for that view.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using Sherpa;
using Sherpa.View;
using Sherpa.View.Research;
using Sherpa.BusinessProxy.Interface;

using Welbeto.SherpaExceptions;

namespace ZenvaVex.View
{
    public class ViewAddInMgr : IViewAddInMgr
	{
		/// <summary>
		/// Holds the number most recently handed out by GetViewCnt, for whichever type asked last.
		/// Each branch overwrites it just before using it.
		/// </summary>
		private int mViewCnt;
		/// <summary>
		/// Maps a counter key to the last number issued for it, stored as a boxed int.
		/// </summary>
		private SortedList mViewNames;

		public ViewAddInMgr()
		{
			mViewNames = new SortedList();
		}
		/// <summary>
		/// Return the index for the given view type
		/// </summary>
		private int GetViewCnt(string view)
		{
			int cnt = 0;

			// A missing key is first stored as 0. The first call for a key therefore returns 1,
			// the next returns 2, and so on.
			object viewCntObj = mViewNames[view];
			if (viewCntObj == null)
			{
				viewCntObj = cnt;
				mViewNames.Add(view, viewCntObj);
			}
			cnt = (int)viewCntObj;
			cnt += 1;
			// The incremented count is written back, so the next call for this key continues from
			// it.
			mViewNames[view] = cnt;
			return (cnt);
		}
        /// <summary>
        /// Construct a view
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="viewInfo"></param>
        /// <param name="iSess"></param>
        /// <returns>View Object</returns>
        public SherpaView GetView(Stream stream, ViewInfo viewInfo, ISession iSess)
        {
            BinaryFormatter binFormatter = new BinaryFormatter();
            // The binder is set before any Deserialize call, so the type names in the stream are
            // resolved through ViewPropBinder.
            binFormatter.Binder = new ViewPropBinder();
            SherpaView view = null;
            if (viewInfo.ViewTypeName.CompareTo("LabSpeedDemoSamplesView") == 0)
            {
				// A null stream means a new view, which gets default properties and a generated
				// name instead of saved ones.
				if (stream == null)
				{
					SherpaViewProp newProp = new ResearchProp();
					// Counts under the key "DemoSamplesView". For example, the third new view of
					// this kind from this manager is named "Research 3".
					mViewCnt = GetViewCnt("DemoSamplesView");
					newProp.Name = "Research " + mViewCnt;
                    view = new LabSpeedDemoSamplesView(newProp, iSess);
				}
				else
				{
					try
					{
						// The cast needs the stream to hold a ResearchProp. Any other type raises
						// InvalidCastException, which the SystemException handler below wraps.
						ResearchProp newProp = (ResearchProp)binFormatter.Deserialize(stream);
						view = new LabSpeedDemoSamplesView(newProp, iSess);
					}
					catch (SerializationException se)
					{
						// Every failure is rethrown as a ViewException that keeps the original as
						// its inner exception. SerializationException derives from
						// SystemException, so its handler must stay above the SystemException one.
						throw new ViewException("Failed reading Samples View Properties", se);
					}
					catch (System.Reflection.TargetInvocationException tie)
					{
						throw new ViewException("Failed reading Samples View Properties", tie);
					}
					catch (SystemException se)
					{
						throw new ViewException("Failed reading Samples View Properties", se);
					}
				}
            }
            else
            {
                if (viewInfo.ViewTypeName.CompareTo("JournalView") == 0)
                {
                    if (stream == null)
                    {
                        SherpaViewProp newProp = new ResearchProp();
						mViewCnt = GetViewCnt("JournalView");
						newProp.Name = "Research " + mViewCnt;
                        // Journal views get ViewType "ResearchView" in both the new and the stream
                        // branches. The samples and 21 CFR branches leave ViewType unchanged.
                        viewInfo.ViewType = "ResearchView";
                        view = new JournalView(newProp, iSess);
                    }
                    else
                    {
                        try
                        {
                            // Assigned before Deserialize, so it changes even when reading the
                            // stream then fails.
                            viewInfo.ViewType = "ResearchView";
                            ResearchProp newProp = (ResearchProp)binFormatter.Deserialize(stream);
                            view = new JournalView(newProp, iSess);
                        }
                        catch (SerializationException se)
                        {
                            throw new ViewException("Failed reading Journal View Properties", se);
                        }
                        catch (System.Reflection.TargetInvocationException tie)
                        {
                            throw new ViewException("Failed reading Journal View Properties", tie);
                        }
                        catch (SystemException se)
                        {
                            throw new ViewException("Failed reading Journal View Properties", se);
                        }
                    }
                }
                else if (viewInfo.ViewTypeName.CompareTo("CFR21Part11View") == 0)
                {
                    if (stream == null)
                    {
                        SherpaViewProp newProp = new ResearchProp();
                        mViewCnt = GetViewCnt("CFR21Part11View");
                        newProp.Name = "Research " + mViewCnt;
                        view = new CFR21Part11View(newProp, iSess);
                    }
                    else
                    {
                        try
                        {
                            ResearchProp newProp = (ResearchProp)binFormatter.Deserialize(stream);
                            view = new CFR21Part11View(newProp, iSess);
                        }
                        catch (SerializationException se)
                        {
                            throw new ViewException("Failed reading 21 CFR View Properties", se);
                        }
                        catch (System.Reflection.TargetInvocationException tie)
                        {
                            throw new ViewException("Failed reading 21 CFR View Properties", tie);
                        }
                        catch (SystemException se)
                        {
                            throw new ViewException("Failed reading 21 CFR View Properties", se);
                        }
                    }
                }
                else if (viewInfo.ViewTypeName.CompareTo("StdDemoRichTextView") == 0)
                {
                    // Set before the stream check, so it applies to both new and loaded rich text
                    // views. New ones are named "Rich Text View 1", "Rich Text View 2", and so on.
                    viewInfo.ViewType = "RichTextView";
                    if (stream == null)
                    {
                        SherpaViewProp newProp = new StdDemoRichTextProp();
                        mViewCnt = GetViewCnt("StdDemoRichTextView");
                        newProp.Name = "Rich Text View " + mViewCnt;
                        view = new StdDemoRichTextView(newProp, iSess);
                    }
                    else
                    {
                        try
                        {
                            // Rich text views deserialize as StdDemoRichTextProp, the type whose
                            // SaveProp writes this format.
                            StdDemoRichTextProp newProp = (StdDemoRichTextProp)binFormatter.Deserialize(stream);
                            view = new StdDemoRichTextView(newProp, iSess);
                        }
                        catch (SerializationException se)
                        {
                            throw new ViewException("Failed reading Std Demo Text View Properties", se);
                        }
                        catch (System.Reflection.TargetInvocationException tie)
                        {
                            throw new ViewException("Failed reading Std Demo Text View Properties", tie);
                        }
                        catch (SystemException se)
                        {
                            throw new ViewException("Failed reading Std Demo Text View Properties", se);
                        }
                    }
                }
            }
            // Null when ViewTypeName matched none of the four names.
            return view;
        }
        /// <summary>
        /// Return the add-in key
        /// </summary>
        public byte[] GetWhat()
        {
            // Placeholder key
            byte[] what = new byte[64];
            // A new 64-byte array is allocated on every call, so changing it does not affect later
            // calls.
            return (what);
        }
		public ViewInfo[] GetViewList(string dataTypeName)
        {
            ViewInfo[] viewInfo;
            // dataTypeName is never read, so every caller gets this same single-entry list. The
            // entry carries the "StdDemoRichTextView" name that GetView's rich text branch
            // matches.
            viewInfo = new ViewInfo[]{
                                         new ViewInfo("ZalriRix", "RichTextView", "StdDemoRichTextView", "Rich Text View", null, false),
                              };
            return viewInfo;
        }
    }
    /// <summary> Rich text view properties </summary>
    [Serializable()]
    public class StdDemoRichTextProp : SherpaViewProp, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Written as "RichTextVersion" by GetObjectData. Objects rebuilt from a stream also hold
		/// 1, from this initializer.
		/// </summary>
		private int mRichTextVersion = 1;
		private string mRichText;

		public StdDemoRichTextProp()
		{
		}

		/// <summary>
		/// Called by the formatter during deserialization. base(info, ctxt) restores the
		/// SherpaViewProp part before the two entries are read under the names GetObjectData
		/// writes. A stream missing either name raises SerializationException, which GetView wraps
		/// in a ViewException.
		/// </summary>
		protected StdDemoRichTextProp(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info,ctxt)
		{
			int t;

			t = info.GetInt32("RichTextVersion");
			mRichText = info.GetString("RichText");
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			// Writes the base data first, then the two entries that the deserialization
			// constructor reads back under the same names.
			base.GetObjectData(info, ctxt);

			info.AddValue("RichTextVersion", mRichTextVersion);
			info.AddValue("RichText", mRichText);
		}
		public string RichText
		{
			get {return(mRichText);}
			set {mRichText = value;}
		}
		public override void SaveProp(System.IO.Stream stream)
		{
			// Serializes this object with BinaryFormatter, so GetObjectData supplies the content.
			// This is the format GetView's rich text branch reads back.
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, this);
		}
	}
}
