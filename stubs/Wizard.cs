// A small stand-in for the DevComponents DotNetBar wizard control, not the real library. It holds
// only what MainForm.cs and MainForm.Designer.cs use: pages shown one at a time, a header with the
// page's title, description and image, and Back, Next, Finish and Cancel buttons. The look
// properties the designer sets are only kept.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	public enum eWizardButtonState
	{
		Auto,
		True,
		False
	}

	public enum eWizardPageChangeSource
	{
		NextButton,
		BackButton
	}

	public enum eWizardTitleImageAlignment
	{
		Near
	}

	public enum eStyleBorderType
	{
		Etched
	}

	public enum eStyleTextAlignment
	{
		Far
	}

	public enum eStyleBackgroundImage
	{
		BottomLeft
	}

	public enum eColorSchemePart
	{
		ItemText
	}

	public enum eDotNetBarStyle
	{
		Office2003
	}

	public delegate void WizardCancelPageChangeEventHandler( object sender, WizardCancelPageChangeEventArgs e );

	public delegate void WizardPageChangeEventHandler( object sender, WizardPageChangeEventArgs e );

	public class WizardPageChangeEventArgs : EventArgs
	{
	}

	public class WizardCancelPageChangeEventArgs : CancelEventArgs
	{
		public WizardCancelPageChangeEventArgs( WizardPage oldPage, WizardPage newPage, eWizardPageChangeSource source )
		{
			OldPage = oldPage;
			NewPage = newPage;
			PageChangeSource = source;
		}

		public WizardPage OldPage { get; }
		public WizardPage NewPage { get; set; }
		public eWizardPageChangeSource PageChangeSource { get; }
	}

	/// <summary>
	/// Look settings of the header, footer or a page. Only BackgroundImage is drawn, as the page's
	/// background.
	/// </summary>
	public class ElementStyle
	{
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public int BackColorGradientAngle { get; set; }
		public Image BackgroundImage { get; set; }
		public eStyleBackgroundImage BackgroundImagePosition { get; set; }
		public eStyleBorderType BorderBottom { get; set; }
		public int BorderBottomWidth { get; set; }
		public Color BorderColor { get; set; }
		public int BorderLeftWidth { get; set; }
		public int BorderRightWidth { get; set; }
		public eStyleBorderType BorderTop { get; set; }
		public Color BorderTopColor { get; set; }
		public int BorderTopWidth { get; set; }
		public eStyleTextAlignment TextAlignment { get; set; }
		public eColorSchemePart TextColorSchemePart { get; set; }
	}

	public class WizardPage : Panel
	{
		private readonly Dictionary<string, eWizardButtonState> m_ButtonStates = new Dictionary<string, eWizardButtonState>();

		public event WizardCancelPageChangeEventHandler BeforePageDisplayed;
		public event WizardPageChangeEventHandler AfterPageDisplayed;
		public event CancelEventHandler FinishButtonClick;

		public WizardPage()
		{
			// An own colour, so the wizard's transparent background and header don't show through.
			BackColor = SystemColors.Control;
		}

		public string PageTitle { get; set; }
		public string PageDescription { get; set; }
		public Image PageHeaderImage { get; set; }
		public ElementStyle Style { get; } = new ElementStyle();
		public bool AntiAlias { get; set; }
		public bool InteriorPage { get; set; }
		public Color CanvasColor { get; set; }
		public eDotNetBarStyle ColorSchemeStyle { get; set; }

		public eWizardButtonState BackButtonEnabled { get { return GetState(); } set { SetState( value ); } }
		public eWizardButtonState BackButtonVisible { get { return GetState(); } set { SetState( value ); } }
		public eWizardButtonState NextButtonEnabled { get { return GetState(); } set { SetState( value ); } }
		public eWizardButtonState NextButtonVisible { get { return GetState(); } set { SetState( value ); } }
		public eWizardButtonState FinishButtonEnabled { get { return GetState(); } set { SetState( value ); } }
		public eWizardButtonState CancelButtonVisible { get { return GetState(); } set { SetState( value ); } }

		private eWizardButtonState GetState( [CallerMemberName] string name = null )
		{
			eWizardButtonState state;
			m_ButtonStates.TryGetValue( name, out state );
			return state;
		}

		private void SetState( eWizardButtonState state, [CallerMemberName] string name = null )
		{
			m_ButtonStates[ name ] = state;
			// A change on the page that shows updates the buttons at once.
			( Parent as Wizard )?.UpdateButtons();
		}

		internal void OnBeforePageDisplayed( WizardCancelPageChangeEventArgs e )
		{
			BeforePageDisplayed?.Invoke( this, e );
		}

		internal void OnAfterPageDisplayed( WizardPageChangeEventArgs e )
		{
			AfterPageDisplayed?.Invoke( this, e );
		}

		internal void OnFinishButtonClick( CancelEventArgs e )
		{
			FinishButtonClick?.Invoke( this, e );
		}
	}

	public class WizardPageCollection : Collection<WizardPage>
	{
		private readonly Wizard m_Wizard;

		internal WizardPageCollection( Wizard wizard )
		{
			m_Wizard = wizard;
		}

		public void AddRange( WizardPage[] pages )
		{
			foreach( WizardPage page in pages )
			{
				Add( page );
				// Every page starts hidden. The first one shows when the wizard is created.
				page.Visible = false;
				m_Wizard.Controls.Add( page );
			}
		}
	}

	/// <summary>
	/// Pages keep the bounds the designer gives them: interior pages sit below the header, and a
	/// page at the top covers it, as the welcome page does.
	/// </summary>
	public class Wizard : UserControl
	{
		private readonly Button m_Back = new Button { Text = "< Back" };
		private readonly Button m_Next = new Button { Text = "Next >" };
		private readonly Button m_Finish = new Button { Text = "Finish" };
		private readonly Button m_Cancel = new Button { Text = "Cancel" };
		private WizardPage m_Page;

		public event WizardCancelPageChangeEventHandler WizardPageChanging;
		public event CancelEventHandler CancelButtonClick;

		public Wizard()
		{
			WizardPages = new WizardPageCollection( this );
			FlowLayoutPanel footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding( 4, 6, 4, 0 ) };
			footer.Controls.AddRange( new Control[] { m_Cancel, m_Finish, m_Next, m_Back } );
			Controls.Add( footer );
			m_Back.Click += delegate { Step( -1, eWizardPageChangeSource.BackButton ); };
			m_Next.Click += delegate { Step( 1, eWizardPageChangeSource.NextButton ); };
			m_Finish.Click += delegate { m_Page.OnFinishButtonClick( new CancelEventArgs() ); };
			m_Cancel.Click += delegate { CancelButtonClick?.Invoke( this, new CancelEventArgs() ); };
		}

		public WizardPageCollection WizardPages { get; }
		public int HeaderHeight { get; set; }
		public int HeaderTitleIndent { get; set; }
		public Font HeaderCaptionFont { get; set; }
		public bool HeaderDescriptionVisible { get; set; }
		public eWizardTitleImageAlignment HeaderImageAlignment { get; set; }
		public ElementStyle HeaderStyle { get; } = new ElementStyle();
		public ElementStyle FooterStyle { get; } = new ElementStyle();
		public bool BackButtonAutoSize { get; set; }
		public bool NextButtonAutoSize { get; set; }
		public bool FinishButtonAutoSize { get; set; }
		public bool CancelButtonAutoSize { get; set; }
		public int FinishButtonTabIndex { get; set; }
		public bool HelpButtonVisible { get; set; }
		public string LicenseKey { get; set; }

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Display( WizardPages[ 0 ] );
		}

		private void Step( int step, eWizardPageChangeSource source )
		{
			int index = WizardPages.IndexOf( m_Page ) + step;
			if( index < 0 || index >= WizardPages.Count )
			{
				return;
			}
			WizardCancelPageChangeEventArgs e = new WizardCancelPageChangeEventArgs( m_Page, WizardPages[ index ], source );
			WizardPageChanging?.Invoke( this, e );
			if( e.Cancel == false )
			{
				e.NewPage.OnBeforePageDisplayed( e );
			}
			if( e.Cancel == false )
			{
				Display( e.NewPage );
			}
		}

		private void Display( WizardPage page )
		{
			if( m_Page != null )
			{
				m_Page.Visible = false;
			}
			m_Page = page;
			page.BackgroundImage = page.Style.BackgroundImage;
			page.Visible = true;
			UpdateButtons();
			Invalidate();
			page.OnAfterPageDisplayed( new WizardPageChangeEventArgs() );
		}

		internal void UpdateButtons()
		{
			if( m_Page == null )
			{
				return;
			}
			int index = WizardPages.IndexOf( m_Page );
			bool last = index == WizardPages.Count - 1;
			m_Back.Enabled = IsOn( m_Page.BackButtonEnabled, index > 0 );
			m_Back.Visible = IsOn( m_Page.BackButtonVisible, true );
			m_Next.Enabled = IsOn( m_Page.NextButtonEnabled, last == false );
			m_Next.Visible = IsOn( m_Page.NextButtonVisible, true );
			m_Finish.Enabled = IsOn( m_Page.FinishButtonEnabled, last );
			m_Cancel.Visible = IsOn( m_Page.CancelButtonVisible, true );
		}

		private static bool IsOn( eWizardButtonState state, bool auto )
		{
			return state == eWizardButtonState.Auto ? auto : state == eWizardButtonState.True;
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			if( m_Page == null )
			{
				return;
			}
			e.Graphics.FillRectangle( Brushes.White, 0, 0, Width, HeaderHeight );
			if( m_Page.PageHeaderImage != null )
			{
				e.Graphics.DrawImage( m_Page.PageHeaderImage, 8, ( HeaderHeight - 48 ) / 2, 48, 48 );
			}
			e.Graphics.DrawString( m_Page.PageTitle, HeaderCaptionFont, Brushes.Black, HeaderTitleIndent, 10 );
			e.Graphics.DrawString( m_Page.PageDescription, Font, Brushes.Black, HeaderTitleIndent + 8, 38 );
		}
	}
}
