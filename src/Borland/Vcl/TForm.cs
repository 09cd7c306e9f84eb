/*
 * TForm re-exposes TCustomForm for callers that use TForm directly. Every property,
 * get_/set_/stored_ method and event here hides the base member of the same name with new and
 * forwards straight to it. State therefore lives only in the base class, and these members add
 * designer attributes, the MDIChildren indexer name and instance locking around event handlers.
 * The class's own logic is in the MDI window commands, which send a message to the client window
 * only when the form is an MDI parent and the handle is non-zero. A nested MetaClass builds TForm
 * instances through overridden factories. Static constructors chain so that touching MetaClass
 * first also initializes TForm, and TForm then initializes the Forms unit class.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
    /// <summary>
    /// Members declared new hide the base members only for code whose static type is TForm. Code
    /// holding a TCustomForm reference binds directly to the base members. It gets the same
    /// results, because each wrapper forwards unchanged, but it sees none of the Browsable or
    /// DefaultValue attributes added here.
    /// </summary>
    [TUnitName("Borland.Vcl.Forms")]
    public class TForm : TCustomForm
    {
        /// <summary>
        /// One-argument constructor, which MetaClass.Create calls. All initialization is left to
        /// the TCustomForm constructor with the same owner, and nothing else is set here.
        /// </summary>
        public TForm(System.ComponentModel.Component AOwner): base(AOwner) { }
        /// <summary>
        /// Exposed under the identifier CreateNew, as distinct from the one-argument constructor.
        /// Dummy and f are passed through unchanged, and their defaults, 0 and TCreateNewMarker.NONE, match the
        /// MetaClass factory below.
        /// </summary>
        [TIdentifier("CreateNew")]
        public TForm(
        System.ComponentModel.Component AOwner,
            [DefaultParameterValue(0)] int Dummy,
        [In, DefaultParameterValue(TCreateNewMarker.NONE)] TCreateNewMarker f
        ): base(AOwner, Dummy, f) { }
        /// <summary>
        /// Sends a fixed message, with both parameters zero, to the MDI client window. The guard
        /// makes the call a silent no-op in two cases: FFormStyle is anything other than fsMDIForm,
        /// or ClientHandle reads IntPtr.Zero. ClientHandle here resolves to the redeclared property
        /// below, which returns base.ClientHandle.
        /// </summary>
        public void ArrangeIcons()
        {
            if (FFormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
                Borland.Vcl.Units.Windows.SendMessage(ClientHandle, 0x0228, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Same guard and call shape as ArrangeIcons, differing only in the message number. The
        /// SendMessage return value is discarded, so the caller gets no report of whether the
        /// client window acted on the message.
        /// </summary>
        public void Cascade()
        {
            if (FFormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
                Borland.Vcl.Units.Windows.SendMessage(ClientHandle, 0x0227, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Sends its message with wParam and lParam both zero. Previous sends the same message
        /// number and differs only by an lParam of 1, so the direction of the step is carried
        /// entirely by that last argument.
        /// </summary>
        public void Next()
        {
            if (FFormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
                Borland.Vcl.Units.Windows.SendMessage(ClientHandle, 0x0224, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Unlike the other MDI commands, this guard reads FormStyle rather than the FFormStyle
        /// field. FormStyle is not redeclared as a property in this class (only the
        /// get_/set_/stored_ methods are), so the name resolves to the inherited TCustomForm
        /// property.
        /// </summary>
        public void Previous()
        {
            if (FormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
            {
                // The lParam of 1 is the only difference from the call in Next. wParam stays
                // IntPtr.Zero in both.
                Borland.Vcl.Units.Windows.SendMessage(ClientHandle, 0x0224, IntPtr.Zero, new IntPtr(1));
            }
        }

        /// <summary>
        /// WM_MDITILE arguments indexed by TTileMode: MDITILE_HORIZONTAL, MDITILE_VERTICAL.
        /// </summary>
        private static readonly int[] TileParams = { 1, 0 };

        /// <summary>
        /// Turns the tile mode into a message argument by casting FTileMode to int and indexing
        /// TileParams. For example, an enum value of 0 yields wParam 1 and a value of 1 yields
        /// wParam 0. The array has two entries, so any other value throws IndexOutOfRangeException
        /// before a message is sent. The lookup runs only after the guard passes, so a non-MDI form
        /// never reads the array.
        /// </summary>
        public void Tile()
        {
            if (FFormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
            {
                // The chosen tile argument goes in wParam and lParam stays zero. The message
                // number matches the one named in the TileParams summary.
                Borland.Vcl.Units.Windows.SendMessage(ClientHandle, 0x0226, new IntPtr(TileParams[(int)FTileMode]), IntPtr.Zero);
            }
        }

        /// <summary>
        /// Browsable(false) keeps this runtime-only value out of the designer's property list. The
        /// getter adds no check, so whatever base.ActiveMDIChild returns passes through unchanged.
        /// </summary>
        [Browsable(false)]
        public new TForm ActiveMDIChild
        {
            get { return base.ActiveMDIChild; }
        }

        /// <summary>
        /// The guards in ArrangeIcons, Cascade, Next, Previous and Tile all read this property, so
        /// their IntPtr.Zero no-op depends entirely on what base.ClientHandle reports. THandle
        /// marks both the property and its return value; it is metadata and changes nothing about
        /// the handle.
        /// </summary>
        [Browsable(false)]
        [THandle]
        public new System.IntPtr ClientHandle
        {
            [return: THandle]
            get { return base.ClientHandle; }
        }

        /// <summary>
        /// Read-write passthrough to base.DockManager. It is hidden from property browsing, unlike
        /// UseDockManager further down, which is Browsable(true) with a declared default of false.
        /// </summary>
        [Browsable(false)]
        public new IDockManager DockManager
        {
            get { return base.DockManager; }
            set { base.DockManager = value; }
        }

        [Browsable(false)]
        public new int MDIChildCount
        {
            get { return base.MDIChildCount; }
        }

        /// <summary>
        /// IndexerName makes the CLR property behind this indexer be named MDIChildren instead of
        /// the default Item. It appears under that name through reflection and to other .NET
        /// languages, while C# callers still write form[i].
        /// </summary>
        [Browsable(false)]
        [IndexerName("MDIChildren")]
        public new TForm this[int I]
        {
            get { return base.get_MDIChildren(I); }
        }

        /// <summary>
        /// Tile does not read this property; it reads the FTileMode field directly. The getter and
        /// setter here only forward to base.TileMode.
        /// </summary>
        [Browsable(false)]
        public new TTileMode TileMode
        {
            get { return base.TileMode; }
            set { base.TileMode = value; }
        }

        /// <summary>
        /// Only Browsable(true) is added. No DefaultValue attribute is declared, so designers have
        /// no constant to compare an assigned action with.
        /// </summary>
        [Browsable(true)]
        public new TBasicAction Action
        {
            get { return base.Action; }
            set { base.Action = value; }
        }

        /// <summary>
        /// Unlike the neighbouring triples, these three lack the new modifier. Each still forwards
        /// directly: the setter passes Control to base.ActiveControl, and stored_ActiveControl
        /// returns the base answer unchanged.
        /// </summary>
        public TWinControl get_ActiveControl() { return base.ActiveControl; }
        public void set_ActiveControl(TWinControl Control) { base.ActiveControl = Control; }
        public bool stored_ActiveControl() { return base.stored_ActiveControl(); }

        /// <summary>
        /// DefaultValue(TAlign.alNone) tells designers and serializers to treat alNone as
        /// unchanged. The attribute does not set the value; the actual starting value still comes
        /// from the base class.
        /// </summary>
        [DefaultValue(TAlign.alNone)]
        [Browsable(true)]
        public new TAlign Align
        {
            get { return base.Align; }
            set { base.Align = value; }
        }

        /// <summary>
        /// Declared default false. The [param: In] on the setter only adds InAttribute metadata to
        /// the value parameter, and managed callers see no difference.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public new bool AlphaBlend
        {
            get { return base.AlphaBlend; }
            [param: In]
            set { base.AlphaBlend = value; }
        }

        /// <summary>
        /// The byte type itself limits assignments to 0 through 255, and no further check happens
        /// here. The declared default, 255, is the top of that range.
        /// </summary>
        [DefaultValue(255)]
        [Browsable(true)]
        public new byte AlphaBlendValue
        {
            get { return base.AlphaBlendValue; }
            [param: In]
            set { base.AlphaBlendValue = value; }
        }

        /// <summary>
        /// From here on, many members are exposed as get_/set_/stored_ method triples rather than
        /// C# properties. Each getter reads the base property, each setter assigns it, and each
        /// stored_ method returns the base stored_ result. No triple adds state or checks of its
        /// own.
        /// </summary>
        public new TAnchors get_Anchors() { return base.Anchors; }
        public new void set_Anchors(TAnchors Value) { base.Anchors = Value; }
        public new bool stored_Anchors() { return base.stored_Anchors(); }

        /// <summary>
        /// Forwards like the Anchors triple. The stored_AutoScroll answer comes entirely from the
        /// base class, so any rule about when this value counts as stored lives there.
        /// </summary>
        public new bool get_AutoScroll() { return base.AutoScroll; }
        public new void set_AutoScroll(bool Value) { base.AutoScroll = Value; }
        public new bool stored_AutoScroll() { return base.stored_AutoScroll(); }

        /// <summary>
        /// Unlike the method triples around it, AutoSize is a C# property. That is where its
        /// DefaultValue(false) and Browsable(true) attributes are seen by designers.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public new bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        /// <summary>
        /// Forwards to base.BiDiMode. ParentBiDiMode, declared further down with default true, is a
        /// separate passthrough, and nothing in this class links the two.
        /// </summary>
        public new TBiDiMode get_BiDiMode() { return base.BiDiMode; }
        public new void set_BiDiMode(TBiDiMode Value) { base.BiDiMode = Value; }
        public new bool stored_BiDiMode() { return base.stored_BiDiMode(); }

        /// <summary>
        /// The TBorderIcons value passes through unchanged in both directions. No check against
        /// BorderStyle or any other property is made in this class.
        /// </summary>
        public new TBorderIcons get_BorderIcons() { return base.BorderIcons; }
        public new void set_BorderIcons(TBorderIcons Value) { base.BorderIcons = Value; }
        public new bool stored_BorderIcons() { return base.stored_BorderIcons(); }

        /// <summary>
        /// Same forwarding pattern; stored_BorderStyle defers to the base stored_ method with no
        /// extra condition.
        /// </summary>
        public new TFormBorderStyle get_BorderStyle() { return base.BorderStyle; }
        public new void set_BorderStyle(TFormBorderStyle Value) { base.BorderStyle = Value; }
        public new bool stored_BorderStyle() { return base.stored_BorderStyle(); }

        /// <summary>
        /// DefaultValue(0) marks a zero border width as the unchanged value for designers; the
        /// getter and setter forward without clamping.
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        public new TBorderWidth BorderWidth
        {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }

        /// <summary>
        /// TCaption marks both the returned string and the setter parameter as metadata. The string
        /// reaches base.Caption with no check here, so empty or null values are handled, if at all,
        /// by the base.
        /// </summary>
        [return: TCaption]
        public new string get_Caption() { return base.Caption; }
        public new void set_Caption([In, TCaption]string Value) { base.Caption = Value; }
        public new bool stored_Caption() { return base.stored_Caption(); }

        /// <summary>
        /// ClientHeight and ClientWidth are separate triples from Height and Width further down.
        /// Each forwards only its own base property, so any interplay between client size and outer
        /// size is decided by the base setters.
        /// </summary>
        public new int get_ClientHeight() { return base.ClientHeight; }
        public new void set_ClientHeight(int Value) { base.ClientHeight = Value; }
        public new bool stored_ClientHeight() { return base.stored_ClientHeight(); }

        public new int get_ClientWidth() { return base.ClientWidth; }
        public new void set_ClientWidth(int Value) { base.ClientWidth = Value; }
        public new bool stored_ClientWidth() { return base.stored_ClientWidth(); }

        /// <summary>
        /// Forwards base.Color. TransparentColorValue below is a different TColor member, and
        /// nothing in this class ties the two together.
        /// </summary>
        public new TColor get_Color() { return base.Color; }
        public new void set_Color(TColor Value) { base.Color = Value; }
        public new bool stored_Color() { return base.stored_Color(); }

        /// <summary>
        /// Declared default false. As with AlphaBlend, the setter's [param: In] is metadata only.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public new bool TransparentColor
        {
            get { return base.TransparentColor; }
            [param: In]
            set { base.TransparentColor = value; }
        }

        /// <summary>
        /// DefaultValue(0) marks colour value 0 as the unchanged value for designers. The setter
        /// forwards whatever TColor it receives.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0)]
        public new TColor TransparentColorValue
        {
            get { return base.TransparentColorValue; }
            [param: In]
            set { base.TransparentColorValue = value; }
        }

        /// <summary>
        /// A TSizeConstraints object reference. The getter hands back the reference the base
        /// returns and no copy is made in this class, so edits made through it act on that same
        /// object.
        /// </summary>
        [Browsable(true)]
        public new TSizeConstraints Constraints
        {
            get { return base.Constraints; }
            [param: In]
            set { base.Constraints = value; }
        }

        /// <summary>
        /// Same forwarding triple as the others; stored_Ctl3D returns the base result unchanged.
        /// </summary>
        public new bool get_Ctl3D() { return base.Ctl3D; }
        public new void set_Ctl3D(bool Value) { base.Ctl3D = Value; }
        public new bool stored_Ctl3D() { return base.stored_Ctl3D(); }

        /// <summary>
        /// Declared default false. It is browsable, while DockManager above is not.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public new bool UseDockManager
        {
            get { return base.UseDockManager; }
            set { base.UseDockManager = value; }
        }

        /// <summary>
        /// Forwards the TDefaultMonitor choice unchanged; no validation is done here.
        /// </summary>
        public new TDefaultMonitor get_DefaultMonitor() { return base.DefaultMonitor; }
        public new void set_DefaultMonitor(TDefaultMonitor Value) { base.DefaultMonitor = Value; }
        public new bool stored_DefaultMonitor() { return base.stored_DefaultMonitor(); }

        /// <summary>
        /// Declared default false for designers; the setter forwards the bool as given.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public new bool DockSite
        {
            get { return base.DockSite; }
            set { base.DockSite = value; }
        }

        /// <summary>
        /// DefaultValue(TDragKind.dkDrag) marks dkDrag as unchanged. DragMode below uses dmManual
        /// for the same purpose.
        /// </summary>
        [DefaultValue(TDragKind.dkDrag)]
        [Browsable(true)]
        public new TDragKind DragKind
        {
            get { return base.DragKind; }
            set { base.DragKind = value; }
        }

        /// <summary>
        /// Declared default dmManual; the getter and setter forward to base.DragMode.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(TDragMode.dmManual)]
        public new TDragMode DragMode
        {
            get { return base.DragMode; }
            set { base.DragMode = value; }
        }

        /// <summary>
        /// set_Enabled only assigns base.Enabled. Any effect on child controls or the window comes
        /// from the base setter.
        /// </summary>
        public new bool get_Enabled() { return base.Enabled; }
        public new void set_Enabled(bool Value) { base.Enabled = Value; }
        public new bool stored_Enabled() { return base.stored_Enabled(); }

        /// <summary>
        /// Declared default false. The Font triple below forwards separately, and nothing here
        /// updates Font when this changes.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public new bool ParentFont
        {
            get { return base.ParentFont; }
            set { base.ParentFont = value; }
        }

        /// <summary>
        /// The TFont reference passes through in both directions. The setter hands Value to
        /// base.Font, and whether that keeps or copies the object is up to the base setter.
        /// </summary>
        public new TFont get_Font() { return base.Font; }
        public new void set_Font(TFont Value) { base.Font = Value; }
        public new bool stored_Font() { return base.stored_Font(); }

        /// <summary>
        /// The MDI commands above test FFormStyle, or FormStyle in Previous, against fsMDIForm.
        /// This triple itself only forwards to base.FormStyle.
        /// </summary>
        public new TFormStyle get_FormStyle() { return base.FormStyle; }
        public new void set_FormStyle(TFormStyle Value) { base.FormStyle = Value; }
        public new bool stored_FormStyle() { return base.stored_FormStyle(); }

        /// <summary>
        /// Object reference forwarded both ways; the setter's In attribute is metadata only.
        /// </summary>
        [Browsable(true)]
        public new TGlassFrame GlassFrame
        {
            get { return base.GlassFrame; }
            [param: In]
            set { base.GlassFrame = value; }
        }

        /// <summary>
        /// Outer height forwarded unchanged; see the note at ClientHeight about size interplay.
        /// </summary>
        public new int get_Height() { return base.Height; }
        public new void set_Height(int Value) { base.Height = Value; }
        public new bool stored_Height() { return base.stored_Height(); }

        /// <summary>
        /// String forwarded without any check. No DefaultValue is given, so designers get no
        /// default to compare it with.
        /// </summary>
        [Browsable(true)]
        public new string HelpFile
        {
            get { return base.HelpFile; }
            set { base.HelpFile = value; }
        }

        /// <summary>
        /// Scroll bar object references pass straight through. VertScrollBar below forwards the
        /// same way.
        /// </summary>
        public new TControlScrollBar get_HorzScrollBar() { return base.HorzScrollBar; }
        public new void set_HorzScrollBar(TControlScrollBar Value) { base.HorzScrollBar = Value; }
        public new bool stored_HorzScrollBar() { return base.stored_HorzScrollBar(); }

        /// <summary>
        /// Forwards the TIcon reference; stored_Icon reports the base decision unchanged.
        /// </summary>
        public new TIcon get_Icon() { return base.Icon; }
        public new void set_Icon(TIcon Value) { base.Icon = Value; }
        public new bool stored_Icon() { return base.stored_Icon(); }

        /// <summary>
        /// Plain bool forwarded both ways; stored_KeyPreview comes from the base.
        /// </summary>
        public new bool get_KeyPreview() { return base.KeyPreview; }
        public new void set_KeyPreview(bool Value) { base.KeyPreview = Value; }
        public new bool stored_KeyPreview() { return base.stored_KeyPreview(); }

        /// <summary>
        /// TPadding object reference forwarded; the setter's In attribute adds only metadata.
        /// </summary>
        [Browsable(true)]
        public new TPadding Padding
        {
            get { return base.Padding; }
            [param: In]
            set { base.Padding = value; }
        }

        /// <summary>
        /// Menu, ObjectMenuItem and WindowMenu each forward independently. Nothing here checks that
        /// the items belong to the assigned menu.
        /// </summary>
        public new TMainMenu get_Menu() { return base.Menu; }
        public new void set_Menu(TMainMenu Value) { base.Menu = Value; }
        public new bool stored_Menu() { return base.stored_Menu(); }

        public new TMenuItem get_ObjectMenuItem() { return base.ObjectMenuItem; }
        public new void set_ObjectMenuItem(TMenuItem Value) { base.ObjectMenuItem = Value; }
        public new bool stored_ObjectMenuItem() { return base.stored_ObjectMenuItem(); }

        /// <summary>
        /// Declared default true, the only DefaultValue(true) among the properties in this class.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        public new bool ParentBiDiMode
        {
            get { return base.ParentBiDiMode; }
            set { base.ParentBiDiMode = value; }
        }

        /// <summary>
        /// The int passes through without a range check; stored_PixelsPerInch is the base answer.
        /// </summary>
        public new int get_PixelsPerInch() { return base.PixelsPerInch; }
        public new void set_PixelsPerInch(int Value) { base.PixelsPerInch = Value; }
        public new bool stored_PixelsPerInch() { return base.stored_PixelsPerInch(); }

        /// <summary>
        /// Forwards the TPopupMenu reference. PopupMode and PopupParent below are separate
        /// passthroughs.
        /// </summary>
        public new TPopupMenu get_PopupMenu() { return base.PopupMenu; }
        public new void set_PopupMenu(TPopupMenu Value) { base.PopupMenu = Value; }
        public new bool stored_PopupMenu() { return base.stored_PopupMenu(); }

        /// <summary>
        /// Declared default pmNone for designers. The setter forwards the enum value unchanged.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(TPopupMode.pmNone)]
        public new TPopupMode PopupMode
        {
            get { return base.PopupMode; }
            set { base.PopupMode = value; }
        }

        /// <summary>
        /// A TCustomForm reference with no DefaultValue. Any value, including this form itself, is
        /// passed to the base setter without a check here.
        /// </summary>
        [Browsable(true)]
        public new TCustomForm PopupParent
        {
            get { return base.PopupParent; }
            set { base.PopupParent = value; }
        }

        /// <summary>
        /// Forwards the TPosition value; stored_Position defers to the base.
        /// </summary>
        public new TPosition get_Position() { return base.Position; }
        public new void set_Position(TPosition Value) { base.Position = Value; }
        public new bool stored_Position() { return base.stored_Position(); }

        /// <summary>
        /// Same forwarding triple for the print scale setting.
        /// </summary>
        public new TPrintScale get_PrintScale() { return base.PrintScale; }
        public new void set_PrintScale(TPrintScale Value) { base.PrintScale = Value; }
        public new bool stored_PrintScale() { return base.stored_PrintScale(); }

        /// <summary>
        /// Bool forwarded both ways; stored_Scaled returns the base result.
        /// </summary>
        public new bool get_Scaled() { return base.Scaled; }
        public new void set_Scaled(bool Value) { base.Scaled = Value; }
        public new bool stored_Scaled() { return base.stored_Scaled(); }

        /// <summary>
        /// Declared default false. SnapBuffer below is a separate int property.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public new bool ScreenSnap
        {
            get { return base.ScreenSnap; }
            set { base.ScreenSnap = value; }
        }

        /// <summary>
        /// ShowHint forwarded; stored_ShowHint reports the base decision.
        /// </summary>
        public new bool get_ShowHint() { return base.ShowHint; }
        public new void set_ShowHint(bool Value) { base.ShowHint = Value; }
        public new bool stored_ShowHint() { return base.stored_ShowHint(); }

        /// <summary>
        /// Declared default 10. The int is not bounded here, so negative or very large values reach
        /// the base setter unchanged.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(10)]
        public new int SnapBuffer
        {
            get { return base.SnapBuffer; }
            set { base.SnapBuffer = value; }
        }

        /// <summary>
        /// Same pattern as HorzScrollBar; the reference goes to and from the base unchanged.
        /// </summary>
        public new TControlScrollBar get_VertScrollBar() { return base.VertScrollBar; }
        public new void set_VertScrollBar(TControlScrollBar Value) { base.VertScrollBar = Value; }
        public new bool stored_VertScrollBar() { return base.stored_VertScrollBar(); }

        /// <summary>
        /// set_Visible only assigns base.Visible. Showing or hiding the window happens, if at all,
        /// in the base setter.
        /// </summary>
        public new bool get_Visible() { return base.Visible; }
        public new void set_Visible(bool Value) { base.Visible = Value; }
        public new bool stored_Visible() { return base.stored_Visible(); }

        /// <summary>
        /// Outer width forwarded unchanged, like Height.
        /// </summary>
        public new int get_Width() { return base.Width; }
        public new void set_Width(int Value) { base.Width = Value; }
        public new bool stored_Width() { return base.stored_Width(); }

        /// <summary>
        /// The TWindowState value is forwarded. The MDI commands above do not read it.
        /// </summary>
        public new TWindowState get_WindowState() { return base.WindowState; }
        public new void set_WindowState(TWindowState Value) { base.WindowState = Value; }
        public new bool stored_WindowState() { return base.stored_WindowState(); }

        /// <summary>
        /// WindowMenu forwards like Menu and ObjectMenuItem; no link between them is checked here.
        /// </summary>
        public new TMenuItem get_WindowMenu() { return base.WindowMenu; }
        public new void set_WindowMenu(TMenuItem Value) { base.WindowMenu = Value; }
        public new bool stored_WindowMenu() { return base.stored_WindowMenu(); }

        /// <summary>
        /// MethodImplOptions.Synchronized makes each of these instance methods hold the lock on
        /// this form object for the whole call. So get_OnActivate, set_OnActivate,
        /// stored_OnActivate and the event accessors cannot interleave on the same form. Because
        /// the lock is the instance itself, any outside lock(form) block excludes them too.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnActivate() { return base.get_OnActivate(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnActivate(TNotifyEvent Value) { base.set_OnActivate(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnActivate() { return base.stored_OnActivate(); }

        /// <summary>
        /// Subscribing with += goes through add, which runs base.OnActivate += value under the
        /// instance lock; -= does the same through remove. The delegate is passed unchanged, so
        /// null or duplicate handlers are handled by the base event.
        /// </summary>
        public new event TNotifyEvent OnActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnActivate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnActivate -= value; }
        }

        /// <summary>
        /// Only a get/set pair is exposed for this handler, with no stored_ method, unlike
        /// OnActivate. The event below locks the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TAlignInsertBeforeEvent get_OnAlignInsertBefore() { return base.get_OnAlignInsertBefore(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnAlignInsertBefore(TAlignInsertBeforeEvent Value) { base.set_OnAlignInsertBefore(Value); }

        public new event TAlignInsertBeforeEvent OnAlignInsertBefore
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnAlignInsertBefore += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnAlignInsertBefore -= value; }
        }

        /// <summary>
        /// Same get/set-only pattern as OnAlignInsertBefore, each call under the form's instance
        /// lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TAlignPositionEvent get_OnAlignPosition() { return base.get_OnAlignPosition(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnAlignPosition(TAlignPositionEvent Value) { base.set_OnAlignPosition(Value); }

        public new event TAlignPositionEvent OnAlignPosition
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnAlignPosition += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnAlignPosition -= value; }
        }

        /// <summary>
        /// This one has all three methods. The stored_ result is the base answer, read under the
        /// same instance lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TCanResizeEvent get_OnCanResize() { return base.get_OnCanResize(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnCanResize(TCanResizeEvent Value) { base.set_OnCanResize(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnCanResize() { return base.stored_OnCanResize(); }

        /// <summary>
        /// add and remove forward to base.OnCanResize. Since both lock on this form, a subscribe
        /// and an unsubscribe on different threads run one after the other.
        /// </summary>
        public new event TCanResizeEvent OnCanResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnCanResize += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnCanResize -= value; }
        }

        /// <summary>
        /// Forwarded under the instance lock like OnActivate.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnClick() { return base.get_OnClick(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnClick(TNotifyEvent Value) { base.set_OnClick(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnClick() { return base.stored_OnClick(); }

        public new event TNotifyEvent OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnClick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnClick -= value; }
        }

        /// <summary>
        /// TCloseEvent handler methods forward unchanged. OnCloseQuery below is a separate handler,
        /// and nothing here orders the two.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TCloseEvent get_OnClose() { return base.get_OnClose(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnClose(TCloseEvent Value) { base.set_OnClose(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnClose() { return base.stored_OnClose(); }

        public new event TCloseEvent OnClose
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnClose += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnClose -= value; }
        }

        /// <summary>
        /// Forwarded under the instance lock; stored_OnCloseQuery returns the base result.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TCloseQueryEvent get_OnCloseQuery() { return base.get_OnCloseQuery(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnCloseQuery(TCloseQueryEvent Value) { base.set_OnCloseQuery(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnCloseQuery() { return base.stored_OnCloseQuery(); }

        public new event TCloseQueryEvent OnCloseQuery
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnCloseQuery += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnCloseQuery -= value; }
        }

        /// <summary>
        /// Get/set only, with no stored_ method for this handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TConstrainedResizeEvent get_OnConstrainedResize() { return base.get_OnConstrainedResize(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnConstrainedResize(TConstrainedResizeEvent Value) { base.set_OnConstrainedResize(Value); }

        public new event TConstrainedResizeEvent OnConstrainedResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnConstrainedResize += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnConstrainedResize -= value; }
        }

        /// <summary>
        /// Get/set only, like OnConstrainedResize.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TContextPopupEvent get_OnContextPopup() { return base.get_OnContextPopup(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnContextPopup(TContextPopupEvent Value) { base.set_OnContextPopup(Value); }

        public new event TContextPopupEvent OnContextPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnContextPopup += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnContextPopup -= value; }
        }

        /// <summary>
        /// Full triple under the instance lock, forwarding to base.get_OnCreate and the related
        /// base methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnCreate() { return base.get_OnCreate(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnCreate(TNotifyEvent Value) { base.set_OnCreate(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnCreate() { return base.stored_OnCreate(); }

        public new event TNotifyEvent OnCreate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnCreate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnCreate -= value; }
        }

        /// <summary>
        /// Same locking and forwarding as OnClick.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnDblClick() { return base.get_OnDblClick(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDblClick(TNotifyEvent Value) { base.set_OnDblClick(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnDblClick() { return base.stored_OnDblClick(); }

        public new event TNotifyEvent OnDblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDblClick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDblClick -= value; }
        }

        /// <summary>
        /// Forwarded like OnCreate. Because every accessor here takes the instance lock, a handler
        /// swap during destruction waits for any other accessor call on the same form.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnDestroy() { return base.get_OnDestroy(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDestroy(TNotifyEvent Value) { base.set_OnDestroy(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnDestroy() { return base.stored_OnDestroy(); }

        public new event TNotifyEvent OnDestroy
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDestroy += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDestroy -= value; }
        }

        /// <summary>
        /// Full triple forwarded under the instance lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnDeactivate() { return base.get_OnDeactivate(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDeactivate(TNotifyEvent Value) { base.set_OnDeactivate(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnDeactivate() { return base.stored_OnDeactivate(); }

        public new event TNotifyEvent OnDeactivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDeactivate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDeactivate -= value; }
        }

        /// <summary>
        /// The docking handlers OnDockDrop, OnDockOver, OnEndDock, OnGetSiteInfo, OnStartDock and
        /// OnUnDock expose only get/set pairs, with no stored_ method.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDockDropEvent get_OnDockDrop() { return base.get_OnDockDrop(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDockDrop(TDockDropEvent Value) { base.set_OnDockDrop(Value); }

        public new event TDockDropEvent OnDockDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDockDrop += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDockDrop -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDockOverEvent get_OnDockOver() { return base.get_OnDockOver(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDockOver(TDockOverEvent Value) { base.set_OnDockOver(Value); }

        public new event TDockOverEvent OnDockOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDockOver += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDockOver -= value; }
        }

        /// <summary>
        /// Drag handlers, unlike the dock handlers, include a stored_ method.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragDropEvent get_OnDragDrop() { return base.get_OnDragDrop(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragDrop(TDragDropEvent Value) { base.set_OnDragDrop(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnDragDrop() { return base.stored_OnDragDrop(); }

        public new event TDragDropEvent OnDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDragDrop += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDragDrop -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragOverEvent get_OnDragOver() { return base.get_OnDragOver(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragOver(TDragOverEvent Value) { base.set_OnDragOver(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnDragOver() { return base.stored_OnDragOver(); }

        public new event TDragOverEvent OnDragOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDragOver += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDragOver -= value; }
        }

        /// <summary>
        /// Typed as TEndDragEvent although the name is OnEndDock. The getter and setter forward to
        /// the base members with that same signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDock() { return base.get_OnEndDock(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEndDock(TEndDragEvent Value) { base.set_OnEndDock(Value); }

        public new event TEndDragEvent OnEndDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnEndDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnEndDock -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TGetSiteInfoEvent get_OnGetSiteInfo() { return base.get_OnGetSiteInfo(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnGetSiteInfo(TGetSiteInfoEvent Value) { base.set_OnGetSiteInfo(Value); }

        public new event TGetSiteInfoEvent OnGetSiteInfo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnGetSiteInfo += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnGetSiteInfo -= value; }
        }

        /// <summary>
        /// Full triple forwarded under the instance lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnHide() { return base.get_OnHide(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnHide(TNotifyEvent Value) { base.set_OnHide(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnHide() { return base.stored_OnHide(); }

        public new event TNotifyEvent OnHide
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnHide += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnHide -= value; }
        }

        /// <summary>
        /// Get/set only; no stored_ method is exposed for OnHelp.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new THelpEvent get_OnHelp() { return base.get_OnHelp(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnHelp(THelpEvent Value) { base.set_OnHelp(Value); }

        public new event THelpEvent OnHelp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnHelp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnHelp -= value; }
        }

        /// <summary>
        /// OnKeyDown and OnKeyUp share the TKeyEvent delegate type. Each forwards to its own base
        /// member.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TKeyEvent get_OnKeyDown() { return base.get_OnKeyDown(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnKeyDown(TKeyEvent Value) { base.set_OnKeyDown(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnKeyDown() { return base.stored_OnKeyDown(); }

        public new event TKeyEvent OnKeyDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnKeyDown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnKeyDown -= value; }
        }

        /// <summary>
        /// TKeyPressEvent handler, forwarded under the instance lock with a stored_ method.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TKeyPressEvent get_OnKeyPress() { return base.get_OnKeyPress(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnKeyPress(TKeyPressEvent Value) { base.set_OnKeyPress(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnKeyPress() { return base.stored_OnKeyPress(); }

        public new event TKeyPressEvent OnKeyPress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnKeyPress += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnKeyPress -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TKeyEvent get_OnKeyUp() { return base.get_OnKeyUp(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnKeyUp(TKeyEvent Value) { base.set_OnKeyUp(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnKeyUp() { return base.stored_OnKeyUp(); }

        public new event TKeyEvent OnKeyUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnKeyUp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnKeyUp -= value; }
        }

        /// <summary>
        /// Full triple forwarded like the key handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseActivateEvent get_OnMouseActivate() { return base.get_OnMouseActivate(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseActivate(TMouseActivateEvent Value) { base.set_OnMouseActivate(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnMouseActivate() { return base.stored_OnMouseActivate(); }

        public new event TMouseActivateEvent OnMouseActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseActivate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseActivate -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseDown() { return base.get_OnMouseDown(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseDown(TMouseEvent Value) { base.set_OnMouseDown(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnMouseDown() { return base.stored_OnMouseDown(); }

        public new event TMouseEvent OnMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseDown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseDown -= value; }
        }

        /// <summary>
        /// OnMouseEnter and OnMouseLeave expose only get/set pairs, with no stored_ method.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnMouseEnter() { return base.get_OnMouseEnter(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseEnter(TNotifyEvent Value) { base.set_OnMouseEnter(Value); }

        public new event TNotifyEvent OnMouseEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseEnter += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseEnter -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnMouseLeave() { return base.get_OnMouseLeave(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseLeave(TNotifyEvent Value) { base.set_OnMouseLeave(Value); }

        public new event TNotifyEvent OnMouseLeave
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseLeave += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseLeave -= value; }
        }

        /// <summary>
        /// Full triple for OnMouseMove, forwarded under the instance lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseMoveEvent get_OnMouseMove() { return base.get_OnMouseMove(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseMove(TMouseMoveEvent Value) { base.set_OnMouseMove(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnMouseMove() { return base.stored_OnMouseMove(); }

        public new event TMouseMoveEvent OnMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseMove += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseMove -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseUp() { return base.get_OnMouseUp(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseUp(TMouseEvent Value) { base.set_OnMouseUp(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnMouseUp() { return base.stored_OnMouseUp(); }

        public new event TMouseEvent OnMouseUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseUp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseUp -= value; }
        }

        /// <summary>
        /// The wheel handlers OnMouseWheel, OnMouseWheelDown and OnMouseWheelUp expose get/set
        /// pairs only. The down and up handlers share TMouseWheelUpDownEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseWheelEvent get_OnMouseWheel() { return base.get_OnMouseWheel(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheel(TMouseWheelEvent Value) { base.set_OnMouseWheel(Value); }

        public new event TMouseWheelEvent OnMouseWheel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseWheel += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseWheel -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseWheelUpDownEvent get_OnMouseWheelDown() { return base.get_OnMouseWheelDown(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheelDown(TMouseWheelUpDownEvent Value) { base.set_OnMouseWheelDown(Value); }

        public new event TMouseWheelUpDownEvent OnMouseWheelDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseWheelDown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseWheelDown -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseWheelUpDownEvent get_OnMouseWheelUp() { return base.get_OnMouseWheelUp(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheelUp(TMouseWheelUpDownEvent Value) { base.set_OnMouseWheelUp(Value); }

        public new event TMouseWheelUpDownEvent OnMouseWheelUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseWheelUp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseWheelUp -= value; }
        }

        /// <summary>
        /// Full triple; the handler value passes to base.set_OnPaint unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnPaint() { return base.get_OnPaint(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnPaint(TNotifyEvent Value) { base.set_OnPaint(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnPaint() { return base.stored_OnPaint(); }

        public new event TNotifyEvent OnPaint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnPaint += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnPaint -= value; }
        }

        /// <summary>
        /// Forwarded under the instance lock like OnPaint.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnResize() { return base.get_OnResize(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnResize(TNotifyEvent Value) { base.set_OnResize(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnResize() { return base.stored_OnResize(); }

        public new event TNotifyEvent OnResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnResize += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnResize -= value; }
        }

        /// <summary>
        /// Get/set only; no stored_ method is exposed for OnShortCut.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TShortCutEvent get_OnShortCut() { return base.get_OnShortCut(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnShortCut(TShortCutEvent Value) { base.set_OnShortCut(Value); }

        public new event TShortCutEvent OnShortCut
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnShortCut += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnShortCut -= value; }
        }

        /// <summary>
        /// Full triple forwarded like OnHide.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnShow() { return base.get_OnShow(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnShow(TNotifyEvent Value) { base.set_OnShow(Value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnShow() { return base.stored_OnShow(); }

        public new event TNotifyEvent OnShow
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnShow += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnShow -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TStartDockEvent get_OnStartDock() { return base.get_OnStartDock(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnStartDock(TStartDockEvent Value) { base.set_OnStartDock(Value); }

        public new event TStartDockEvent OnStartDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnStartDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnStartDock -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TUnDockEvent get_OnUnDock() { return base.get_OnUnDock(); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnUnDock(TUnDockEvent Value) { base.set_OnUnDock(Value); }

        public new event TUnDockEvent OnUnDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnUnDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnUnDock -= value; }
        }
        /// <summary>
        /// Makes the static constructor of Borland.Vcl.Units.Forms run before any TForm is
        /// constructed or any static member is used. RunClassConstructor does nothing if that
        /// initializer has already run.
        /// </summary>
        static TForm()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
        }
        /// <summary>
        /// ComVisible(false) hides the metaclass from COM, and CLSCompliant(false) exempts it from
        /// CLS checks. Each instance records TForm's type handle and links to the TCustomForm
        /// metaclass as its parent, so the metaclasses form a chain that mirrors the class
        /// hierarchy.
        /// </summary>
        [ComVisible(false), CLSCompliant(false)]
        public class MetaClass : TCustomForm.MetaTCustomForm
        {
            /// <summary>
            /// Assigned by the static constructor below. Because MetaClass declares a static
            /// constructor, the first read of this field runs that constructor before the value is
            /// returned.
            /// </summary>
            public static TForm.MetaClass Instance;
            /// <summary>
            /// FClassParent reads TCustomForm.MetaTCustomForm.Instance when this constructor runs,
            /// so the parent link is whatever that field holds at that moment.
            /// </summary>
            public MetaClass()
            {
                FInstanceTypeHandle = typeof(TForm).TypeHandle;
                FClassParent = TCustomForm.MetaTCustomForm.Instance;
            }
            /// <summary>
            /// Overrides the base factory so that code holding only a base metaclass reference gets
            /// a TForm. The result is typed as object, so callers cast it.
            /// </summary>
            public override object Create(System.ComponentModel.Component AOwner)
            {
                return new TForm(AOwner);
            }
            /// <summary>
            /// Passes all three arguments straight to the CreateNew constructor.
            /// DefaultParameterValue records defaults as metadata, and the call here supplies every
            /// argument explicitly.
            /// </summary>
            public override object CreateNew(
                System.ComponentModel.Component AOwner,
                [DefaultParameterValue(0)]
                int Dummy,
                [In, DefaultParameterValue(TCreateNewMarker.NONE)]
                TCreateNewMarker f
            ) { return new TForm(AOwner, Dummy, f); }
            /// <summary>
            /// Order matters here. Instance is assigned first, then TForm's static constructor is
            /// forced, and that in turn forces the Forms unit class. Reading MetaClass.Instance
            /// therefore initializes the whole chain.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(TForm).TypeHandle);
            }
        }
    }
}
