/*
 * A scrolling container control built on the inherited scrolling window. It adds its own border
 * handling and republishes many inherited members. The border style is kept in FBorderStyle, and
 * CreateParams turns it into window style bits. Changing the style through SetBorderStyle calls
 * RecreateWnd, and so does the message handler for 45072 when new-style controls are on and the
 * border is single; either way the window is rebuilt with matching bits. Most properties and every
 * event forward straight to the base class, adding DefaultValue and Browsable attributes, and the
 * event accessors are synchronized on the instance. A nested meta class keeps one shared instance
 * that records this type and its parent's meta instance, and builds new boxes through Create.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
[TUnitName("Borland.Vcl.Forms")]
public class TScrollBox : TScrollingWinControl
{
 /// <summary>
 /// Current border style, read by CreateParams each time the window is built. The constructor
 /// writes it directly; later changes go through SetBorderStyle so that the window is rebuilt to
 /// match.
 /// </summary>
 internal TBorderStyle FBorderStyle;
 /// <summary>
 /// Writes the field and calls RecreateWnd only when the value differs. For example, setting
 /// bsSingle on a box that already has bsSingle does nothing at all. RecreateWnd is what makes
 /// CreateParams run again, and CreateParams is the only place the border bits come from.
 /// </summary>
 internal void SetBorderStyle(TBorderStyle Value)
 {
  if ( Value != FBorderStyle )
  {
   FBorderStyle = Value;
   RecreateWnd();
  }
 }

 /// <summary>
 /// Handles the message numbered 0x0084 by passing it straight to DefaultHandler rather than to any
 /// inherited handler in this class chain.
 /// </summary>
 [MessageMethod(0x0084)]
 public virtual void WMNCHitTest( ref TWMPosition Message)
 {
  // DefaultHandler takes a ref object, so the record is held in an object variable for the call.
  object Msg = Message;
  this.DefaultHandler(ref Msg);
  // Copies back whatever DefaultHandler left in the boxed value, so any result it wrote there
  // reaches the caller through the ref parameter.
  Message = Msg as TWMPosition;
 }

 /// <summary>
 /// Responds to the message numbered 45072. CreateParams chooses its border bits from
 /// NewStyleControls, Ctl3D and bsSingle, so under the first and last of these conditions the
 /// window is rebuilt. The base handler runs afterwards in every case, whether or not a rebuild
 /// happened.
 /// </summary>
 [MessageMethod(45072)]
 public virtual void CMCtl3DChanged( ref TMessage Message)
 {
  if ( Borland.Vcl.Units.Controls.NewStyleControls && FBorderStyle == TBorderStyle.bsSingle )
   RecreateWnd();
  base.CMCtl3DChanged(ref Message);
 }

 protected internal override void CreateParams(ref TCreateParams Params)
 {
  // Base must run first: the lines below OR and mask bits into whatever base.CreateParams has
  // already set.
  base.CreateParams(ref Params);
  // Adds the style bits for the current border from the BorderStyles table, indexed by the enum's
  // ordinal cast through byte. For example, bsSingle selects its own entry and bsNone selects the
  // entry for no border.
  Params.Style = Params.Style | Borland.Vcl.Units.StdCtrls.BorderStyles[(int)(byte)(FBorderStyle)];
  // With new-style controls, Ctl3D on and a single border, the bit 0x00800000 is cleared from
  // Style and 0x00000200 is set in ExStyle. The border then comes from the extended style. Boxes
  // that fail any of these three tests keep the table's bits unchanged.
  if ( Borland.Vcl.Units.Controls.NewStyleControls && Ctl3D && FBorderStyle == TBorderStyle.bsSingle )
  {
   Params.Style = Params.Style & (~0x00800000u);
   Params.ExStyle = Params.ExStyle | 0x00000200u;
  }
 }

 /// <summary>
 /// Empty override: the control draws nothing of its own here, and the DC handle is ignored.
 /// </summary>
 protected internal override void PaintWindow([THandle] IntPtr DC)
 {
 }

 public TScrollBox(System.ComponentModel.Component AOwner)
  : base(AOwner)
 {
  // Assigns the whole ControlStyle set rather than adding to it. Any flags the base constructor
  // set are replaced by exactly these six.
  ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csPannable;
  // AutoScroll on and a 185 by 41 size are the starting state. The true here matches the
  // DefaultValue on the AutoScroll property below.
  AutoScroll = true;
  Width = 185;
  Height = 41;
  // Set on the field rather than through BorderStyle, so no RecreateWnd call happens during
  // construction. bsSingle matches the DefaultValue on BorderStyle.
  FBorderStyle = TBorderStyle.bsSingle;
 }

 /// <summary>
 /// Align and the properties after it restate inherited members so they carry this class's
 /// DefaultValue and Browsable attributes. Each getter and setter forwards to base and holds no
 /// state here, except BorderStyle.
 /// </summary>
 [DefaultValue(TAlign.alNone)]
 [Browsable(true)]
 public TAlign Align
 {
  get
  {
   return base.Align;
  }
  set
  {
   base.Align = value;
  }
 }

 public TAnchors Anchors
 {
  get
  {
   return base.Anchors;
  }
  set
  {
   base.Anchors = value;
  }
 }

 /// <summary>
 /// Anchors has no DefaultValue here, and this forwarder stands beside it. The same pairing holds
 /// for stored_BiDiMode, stored_Enabled, stored_Color, stored_Ctl3D, stored_Font and
 /// stored_ShowHint. Visible also has no DefaultValue, and stored_Visible likewise forwards to the
 /// base method of the same name.
 /// </summary>
 public bool stored_Anchors()
 {
  return base.stored_Anchors();
 }
 /// <summary>
 /// The default of true matches the constructor's assignment, so a box left as constructed shows
 /// its default value.
 /// </summary>
 [DefaultValue(true)]
 [Browsable(true)]
 public bool AutoScroll
 {
  get
  {
   return base.AutoScroll;
  }
  set
  {
   base.AutoScroll = value;
  }
 }

 [DefaultValue(false)]
 [Browsable(true)]
 public bool AutoSize
 {
  get
  {
   return base.AutoSize;
  }
  set
  {
   base.AutoSize = value;
  }
 }

 /// <summary>
 /// The default is all four edges combined with bitwise OR.
 /// </summary>
 [DefaultValue(TBevelEdges.beLeft | TBevelEdges.beTop | TBevelEdges.beRight | TBevelEdges.beBottom)]
 [Browsable(true)]
 public TBevelEdges BevelEdges
 {
  get
  {
   return base.BevelEdges;
  }
  // The In attribute on the value parameter marks it only as input. The setter still just
  // forwards, as on the other bevel properties.
  [param: In()]
  set
  {
   base.BevelEdges = value;
  }
 }

 [DefaultValue(TBevelCut.bvRaised)]
 [Browsable(true)]
 public TBevelCut BevelInner
 {
  get
  {
   return base.BevelInner;
  }
  [param: In()]
  set
  {
   base.BevelInner = value;
  }
 }

 [DefaultValue(TBevelCut.bvLowered)]
 [Browsable(true)]
 public TBevelCut BevelOuter
 {
  get
  {
   return base.BevelOuter;
  }
  [param: In()]
  set
  {
   base.BevelOuter = value;
  }
 }

 [DefaultValue(TBevelKind.bkNone)]
 [Browsable(true)]
 public TBevelKind BevelKind
 {
  get
  {
   return base.BevelKind;
  }
  [param: In()]
  set
  {
   base.BevelKind = value;
  }
 }

 /// <summary>
 /// The default is given as the int 1, while the property type is TBevelWidth.
 /// </summary>
 [DefaultValue(1)]
 [Browsable(true)]
 public TBevelWidth BevelWidth
 {
  get
  {
   return base.BevelWidth;
  }
  [param: In()]
  set
  {
   base.BevelWidth = value;
  }
 }

 public TBiDiMode BiDiMode
 {
  get
  {
   return base.BiDiMode;
  }
  set
  {
   base.BiDiMode = value;
  }
 }

 public bool stored_BiDiMode()
 {
  return base.stored_BiDiMode();
 }
 /// <summary>
 /// Unlike its neighbours, BorderStyle is backed by this class's own field. Reading returns
 /// FBorderStyle, and writing goes through SetBorderStyle, so assigning an equal value never
 /// rebuilds the window.
 /// </summary>
 [DefaultValue(TBorderStyle.bsSingle)]
 [Browsable(true)]
 public TBorderStyle BorderStyle
 {
  get
  {
   return FBorderStyle;
  }
  set
  {
   SetBorderStyle(value);
  }
 }

 /// <summary>
 /// Constraints and Padding are Browsable but have no DefaultValue attribute.
 /// </summary>
 [Browsable(true)]
 public TSizeConstraints Constraints
 {
  get
  {
   return base.Constraints;
  }
  [param: In()]
  set
  {
   base.Constraints = value;
  }
 }

 [DefaultValue(false)]
 [Browsable(true)]
 public bool DockSite
 {
  get
  {
   return base.DockSite;
  }
  set
  {
   base.DockSite = value;
  }
 }

 [DefaultValue(TCursor.crDrag)]
 [Browsable(true)]
 public TCursor DragCursor
 {
  get
  {
   return base.DragCursor;
  }
  set
  {
   base.DragCursor = value;
  }
 }

 [DefaultValue(TDragKind.dkDrag)]
 [Browsable(true)]
 public TDragKind DragKind
 {
  get
  {
   return base.DragKind;
  }
  set
  {
   base.DragKind = value;
  }
 }

 [DefaultValue(TDragMode.dmManual)]
 [Browsable(true)]
 public TDragMode DragMode
 {
  get
  {
   return base.DragMode;
  }
  set
  {
   base.DragMode = value;
  }
 }

 public bool Enabled
 {
  get
  {
   return base.Enabled;
  }
  set
  {
   base.Enabled = value;
  }
 }

 public bool stored_Enabled()
 {
  return base.stored_Enabled();
 }
 public TColor Color
 {
  get
  {
   return base.Color;
  }
  set
  {
   base.Color = value;
  }
 }

 public bool stored_Color()
 {
  return base.stored_Color();
 }
 public bool Ctl3D
 {
  get
  {
   return base.Ctl3D;
  }
  set
  {
   base.Ctl3D = value;
  }
 }

 public bool stored_Ctl3D()
 {
  return base.stored_Ctl3D();
 }
 public TFont Font
 {
  get
  {
   return base.Font;
  }
  set
  {
   base.Font = value;
  }
 }

 public bool stored_Font()
 {
  return base.stored_Font();
 }
 [Browsable(true)]
 public TPadding Padding
 {
  get
  {
   return base.Padding;
  }
  [param: In()]
  set
  {
   base.Padding = value;
  }
 }

 [DefaultValue(true)]
 [Browsable(true)]
 public bool ParentBiDiMode
 {
  get
  {
   return base.ParentBiDiMode;
  }
  set
  {
   base.ParentBiDiMode = value;
  }
 }

 /// <summary>
 /// ParentBackground defaults to false, while ParentBiDiMode, ParentColor, ParentCtl3D, ParentFont
 /// and ParentShowHint default to true.
 /// </summary>
 [DefaultValue(false)]
 [Browsable(true)]
 public bool ParentBackground
 {
  get
  {
   return base.ParentBackground;
  }
  set
  {
   base.ParentBackground = value;
  }
 }

 [DefaultValue(true)]
 [Browsable(true)]
 public bool ParentColor
 {
  get
  {
   return base.ParentColor;
  }
  set
  {
   base.ParentColor = value;
  }
 }

 [DefaultValue(true)]
 [Browsable(true)]
 public bool ParentCtl3D
 {
  get
  {
   return base.ParentCtl3D;
  }
  set
  {
   base.ParentCtl3D = value;
  }
 }

 [DefaultValue(true)]
 [Browsable(true)]
 public bool ParentFont
 {
  get
  {
   return base.ParentFont;
  }
  set
  {
   base.ParentFont = value;
  }
 }

 [DefaultValue(true)]
 [Browsable(true)]
 public bool ParentShowHint
 {
  get
  {
   return base.ParentShowHint;
  }
  set
  {
   base.ParentShowHint = value;
  }
 }

 [Browsable(true)]
 public TPopupMenu PopupMenu
 {
  get
  {
   return base.PopupMenu;
  }
  set
  {
   base.PopupMenu = value;
  }
 }

 public bool ShowHint
 {
  get
  {
   return base.ShowHint;
  }
  set
  {
   base.ShowHint = value;
  }
 }

 public bool stored_ShowHint()
 {
  return base.stored_ShowHint();
 }
 /// <summary>
 /// TabOrder declares -1 as its default, and TabStop below declares false.
 /// </summary>
 [DefaultValue(-1)]
 [Browsable(true)]
 public TTabOrder TabOrder
 {
  get
  {
   return base.TabOrder;
  }
  set
  {
   base.TabOrder = value;
  }
 }

 [DefaultValue(false)]
 [Browsable(true)]
 public bool TabStop
 {
  get
  {
   return base.TabStop;
  }
  set
  {
   base.TabStop = value;
  }
 }

 public bool Visible
 {
  get
  {
   return base.Visible;
  }
  set
  {
   base.Visible = value;
  }
 }

 public bool stored_Visible()
 {
  return base.stored_Visible();
 }
 /// <summary>
 /// This get_/set_ pair and the event below both forward to the base's OnCanResize. Synchronized
 /// makes each call lock on this instance, so on one box only one thread at a time runs any of
 /// these synchronized accessors. The same holds for every event accessor that follows.
 /// </summary>
 [MethodImpl(MethodImplOptions.Synchronized)]
 public TCanResizeEvent get_OnCanResize()
 {
  return base.get_OnCanResize();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnCanResize(TCanResizeEvent Value)
 {
  base.set_OnCanResize(Value);
 }
 /// <summary>
 /// The add and remove accessors combine or remove delegates on the base event with += and -=.
 /// Handlers attached here and a value passed to set_OnCanResize are both handled by the base
 /// rather than stored in this class.
 /// </summary>
 public event TCanResizeEvent OnCanResize
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnCanResize += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnCanResize -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TNotifyEvent get_OnClick()
 {
  return base.get_OnClick();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnClick(TNotifyEvent Value)
 {
  base.set_OnClick(Value);
 }

 /// <summary>
 /// Among the events, only OnClick has a stored_ forwarder, and it is synchronized like the
 /// accessors around it.
 /// </summary>
 [MethodImpl(MethodImplOptions.Synchronized)]
 public bool stored_OnClick()
 {
  return base.stored_OnClick();
 }
 public event TNotifyEvent OnClick
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnClick += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnClick -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TConstrainedResizeEvent get_OnConstrainedResize()
 {
  return base.get_OnConstrainedResize();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnConstrainedResize(TConstrainedResizeEvent Value)
 {
  base.set_OnConstrainedResize(Value);
 }
 public event TConstrainedResizeEvent OnConstrainedResize
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnConstrainedResize += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnConstrainedResize -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TContextPopupEvent get_OnContextPopup()
 {
  return base.get_OnContextPopup();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnContextPopup(TContextPopupEvent Value)
 {
  base.set_OnContextPopup(Value);
 }
 public event TContextPopupEvent OnContextPopup
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnContextPopup += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnContextPopup -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TNotifyEvent get_OnDblClick()
 {
  return base.get_OnDblClick();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnDblClick(TNotifyEvent Value)
 {
  base.set_OnDblClick(Value);
 }
 public event TNotifyEvent OnDblClick
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnDblClick += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnDblClick -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TDockDropEvent get_OnDockDrop()
 {
  return base.get_OnDockDrop();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnDockDrop(TDockDropEvent Value)
 {
  base.set_OnDockDrop(Value);
 }
 public event TDockDropEvent OnDockDrop
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnDockDrop += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnDockDrop -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TDockOverEvent get_OnDockOver()
 {
  return base.get_OnDockOver();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnDockOver(TDockOverEvent Value)
 {
  base.set_OnDockOver(Value);
 }
 public event TDockOverEvent OnDockOver
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnDockOver += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnDockOver -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TDragDropEvent get_OnDragDrop()
 {
  return base.get_OnDragDrop();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnDragDrop(TDragDropEvent Value)
 {
  base.set_OnDragDrop(Value);
 }
 public event TDragDropEvent OnDragDrop
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnDragDrop += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnDragDrop -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TDragOverEvent get_OnDragOver()
 {
  return base.get_OnDragOver();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnDragOver(TDragOverEvent Value)
 {
  base.set_OnDragOver(Value);
 }
 public event TDragOverEvent OnDragOver
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnDragOver += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnDragOver -= value;
  }
 }

 /// <summary>
 /// OnEndDock uses TEndDragEvent, the same delegate type as OnEndDrag below.
 /// </summary>
 [MethodImpl(MethodImplOptions.Synchronized)]
 public TEndDragEvent get_OnEndDock()
 {
  return base.get_OnEndDock();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnEndDock(TEndDragEvent Value)
 {
  base.set_OnEndDock(Value);
 }
 public event TEndDragEvent OnEndDock
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnEndDock += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnEndDock -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TEndDragEvent get_OnEndDrag()
 {
  return base.get_OnEndDrag();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnEndDrag(TEndDragEvent Value)
 {
  base.set_OnEndDrag(Value);
 }
 public event TEndDragEvent OnEndDrag
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnEndDrag += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnEndDrag -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TNotifyEvent get_OnEnter()
 {
  return base.get_OnEnter();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnEnter(TNotifyEvent Value)
 {
  base.set_OnEnter(Value);
 }
 public event TNotifyEvent OnEnter
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnEnter += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnEnter -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TNotifyEvent get_OnExit()
 {
  return base.get_OnExit();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnExit(TNotifyEvent Value)
 {
  base.set_OnExit(Value);
 }
 public event TNotifyEvent OnExit
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnExit += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnExit -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TGetSiteInfoEvent get_OnGetSiteInfo()
 {
  return base.get_OnGetSiteInfo();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnGetSiteInfo(TGetSiteInfoEvent Value)
 {
  base.set_OnGetSiteInfo(Value);
 }
 public event TGetSiteInfoEvent OnGetSiteInfo
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnGetSiteInfo += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnGetSiteInfo -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TMouseActivateEvent get_OnMouseActivate()
 {
  return base.get_OnMouseActivate();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseActivate(TMouseActivateEvent Value)
 {
  base.set_OnMouseActivate(Value);
 }
 public event TMouseActivateEvent OnMouseActivate
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseActivate += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseActivate -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TMouseEvent get_OnMouseDown()
 {
  return base.get_OnMouseDown();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseDown(TMouseEvent Value)
 {
  base.set_OnMouseDown(Value);
 }
 public event TMouseEvent OnMouseDown
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseDown += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseDown -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TNotifyEvent get_OnMouseEnter()
 {
  return base.get_OnMouseEnter();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseEnter(TNotifyEvent Value)
 {
  base.set_OnMouseEnter(Value);
 }
 public event TNotifyEvent OnMouseEnter
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseEnter += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseEnter -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TNotifyEvent get_OnMouseLeave()
 {
  return base.get_OnMouseLeave();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseLeave(TNotifyEvent Value)
 {
  base.set_OnMouseLeave(Value);
 }
 public event TNotifyEvent OnMouseLeave
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseLeave += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseLeave -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TMouseMoveEvent get_OnMouseMove()
 {
  return base.get_OnMouseMove();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseMove(TMouseMoveEvent Value)
 {
  base.set_OnMouseMove(Value);
 }
 public event TMouseMoveEvent OnMouseMove
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseMove += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseMove -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TMouseEvent get_OnMouseUp()
 {
  return base.get_OnMouseUp();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseUp(TMouseEvent Value)
 {
  base.set_OnMouseUp(Value);
 }
 public event TMouseEvent OnMouseUp
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseUp += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseUp -= value;
  }
 }

 /// <summary>
 /// OnMouseWheel takes TMouseWheelEvent, while OnMouseWheelDown and OnMouseWheelUp share
 /// TMouseWheelUpDownEvent.
 /// </summary>
 [MethodImpl(MethodImplOptions.Synchronized)]
 public TMouseWheelEvent get_OnMouseWheel()
 {
  return base.get_OnMouseWheel();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseWheel(TMouseWheelEvent Value)
 {
  base.set_OnMouseWheel(Value);
 }
 public event TMouseWheelEvent OnMouseWheel
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseWheel += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseWheel -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TMouseWheelUpDownEvent get_OnMouseWheelDown()
 {
  return base.get_OnMouseWheelDown();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseWheelDown(TMouseWheelUpDownEvent Value)
 {
  base.set_OnMouseWheelDown(Value);
 }
 public event TMouseWheelUpDownEvent OnMouseWheelDown
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseWheelDown += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseWheelDown -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TMouseWheelUpDownEvent get_OnMouseWheelUp()
 {
  return base.get_OnMouseWheelUp();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnMouseWheelUp(TMouseWheelUpDownEvent Value)
 {
  base.set_OnMouseWheelUp(Value);
 }
 public event TMouseWheelUpDownEvent OnMouseWheelUp
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnMouseWheelUp += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnMouseWheelUp -= value;
  }
 }

 /// <summary>
 /// OnResize, like OnClick, OnDblClick, OnEnter, OnExit, OnMouseEnter and OnMouseLeave, uses the
 /// plain TNotifyEvent type.
 /// </summary>
 [MethodImpl(MethodImplOptions.Synchronized)]
 public TNotifyEvent get_OnResize()
 {
  return base.get_OnResize();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnResize(TNotifyEvent Value)
 {
  base.set_OnResize(Value);
 }
 public event TNotifyEvent OnResize
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnResize += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnResize -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TStartDockEvent get_OnStartDock()
 {
  return base.get_OnStartDock();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnStartDock(TStartDockEvent Value)
 {
  base.set_OnStartDock(Value);
 }
 public event TStartDockEvent OnStartDock
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnStartDock += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnStartDock -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TStartDragEvent get_OnStartDrag()
 {
  return base.get_OnStartDrag();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnStartDrag(TStartDragEvent Value)
 {
  base.set_OnStartDrag(Value);
 }
 public event TStartDragEvent OnStartDrag
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnStartDrag += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnStartDrag -= value;
  }
 }

 [MethodImpl(MethodImplOptions.Synchronized)]
 public TUnDockEvent get_OnUnDock()
 {
  return base.get_OnUnDock();
 }
 [MethodImpl(MethodImplOptions.Synchronized)]
 public void set_OnUnDock(TUnDockEvent Value)
 {
  base.set_OnUnDock(Value);
 }
 public event TUnDockEvent OnUnDock
 {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
   base.OnUnDock += value;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
   base.OnUnDock -= value;
  }
 }
 /// <summary>
 /// Forces the class constructor of Units.Forms to run before TScrollBox's static state is used, so
 /// whatever that type sets up at type load is ready. RunClassConstructor does nothing if that
 /// constructor has already run.
 /// </summary>
 static TScrollBox() { RuntimeHelpers.RunClassConstructor(typeof(Units.Forms).TypeHandle); }

 /// <summary>
 /// The nested meta class hides the parent's nested meta class through new. ComVisible false hides
 /// it from COM, and CLSCompliant false marks it as not CLS-compliant.
 /// </summary>
 [ComVisible(false)]
 [CLSCompliant(false)]
 public new class MetaTScrollBox : TScrollingWinControl.MetaTScrollingWinControl
 {
  public MetaTScrollBox()
             : base()
  {
   // Records which type this meta object builds and links it to the parent meta class's shared
   // Instance. This forms a chain from this class up through its ancestors' meta objects.
   FInstanceTypeHandle = typeof(TScrollBox).TypeHandle;
   FClassParent = TScrollingWinControl.MetaTScrollingWinControl.Instance;
  }

  /// <summary>
  /// Built once by the static initializer. In C# this runs just before the static constructor body
  /// below, so the parent's Instance is read during that first construction.
  /// </summary>
  public static MetaTScrollBox Instance = new MetaTScrollBox();
  
  /// <summary>
  /// Makes sure TScrollBox's own class constructor has run once the meta class is initialized, and
  /// through it the class constructor of Units.Forms.
  /// </summary>
  static MetaTScrollBox() { RuntimeHelpers.RunClassConstructor(typeof(TScrollBox).TypeHandle); }
  /// <summary>
  /// Builds a box for AOwner through the public constructor. Code that holds only the meta object
  /// therefore gets a fully constructed TScrollBox with the defaults set there: bsSingle,
  /// AutoScroll and the 185 by 41 size.
  /// </summary>
  public override object Create(Component AOwner)
  {
   return new TScrollBox(AOwner);
  }
 }
}
}
