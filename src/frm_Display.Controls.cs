/*
 * Exposes the form's controls as properties: file dialogs, the display picture box, a set of
 * context menus and their items, a toolbar with its buttons, and a status label. For controls that
 * raise events, the setter removes this form's handlers from the control it is replacing and adds
 * them to the new one. Handlers therefore follow whichever instance is currently assigned, and an
 * old control stops calling into the form. The display picture box carries paint, mouse and
 * drag-and-drop handlers, each menu item carries one Click handler, and the toolbar carries a
 * single ButtonClick handler that serves all of its buttons.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LORDETRA;

namespace LORDETRA
{
    internal partial class frm_Display : System.Windows.Forms.Form
    {
        #region " Windows Form Designer generated code "

        /// <summary>
        /// Holds the open-file dialog. No events are wired here, so replacing the instance only
        /// swaps the stored reference.
        /// </summary>
        internal virtual OpenFileDialog OpenFileDialog
        {
            get { return _OpenFileDialog; }
            // Both attributes sit on the set accessor only. DebuggerStepThrough makes the debugger
            // step over the setter. Synchronized locks the form instance while the setter runs, so
            // two threads cannot interleave assignments. The getter takes no lock.
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _OpenFileDialog = value; }
        }
        /// <summary>
        /// A toolbar button with no handler of its own. A click on it reaches the form through
        /// ToolBar1's ButtonClick event, whose arguments identify the button that was pressed.
        /// </summary>
        internal virtual ToolBarButton SizeGrid
        {
            get { return _SizeGrid; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _SizeGrid = value; }
        }
        /// <summary>
        /// Like the other toolbar buttons, this one only stores the reference. Any reaction to a
        /// click is decided inside the ToolBar1 handler.
        /// </summary>
        internal virtual ToolBarButton Cost
        {
            get { return _Cost; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Cost = value; }
        }
        /// <summary>
        /// The drawing surface. It is the only control here that wires six handlers: painting,
        /// three mouse events and two drag-and-drop events. All six follow the assigned instance
        /// together.
        /// </summary>
        internal virtual PictureBox display
        {
            get { return _display; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old instance is unhooked before the field changes. Without this, a replaced
                // picture box would keep calling display_Paint and the mouse handlers, and the
                // same handler could run twice if that control were still on screen.
                if (_display != null)
                {
                    // Each handler is removed from the event it was added to. Removing a handler
                    // that is not subscribed is a no-op in .NET, so this stays harmless even if
                    // wiring was only partly done.
                    _display.Paint -= display_Paint;
                    _display.MouseUp -= display_MouseUp;
                    _display.MouseMove -= display_MouseMove;
                    _display.MouseDown -= display_MouseDown;
                    // DragEnter and DragDrop are a pair. WinForms raises DragDrop only when the
                    // control allows dropping and the DragEnter handler set an effect other than
                    // None, so unitListDrop depends on unitListDrag accepting the data first.
                    _display.DragEnter -= unitListDrag;
                    _display.DragDrop -= unitListDrop;
                }

                // The field is stored between the two blocks. The removal block must see the
                // previous instance, and the adding block must see the new one.
                _display = value;
                // A null assignment is allowed. It leaves the field null with every handler
                // detached, and the getter then returns null.
                if (_display != null)
                {
                    // The handlers are added in the same set as they were removed, so an instance
                    // always carries either all six or none of them. Assigning the same picture
                    // box twice removes and then re-adds each handler, which still leaves exactly
                    // one subscription per event.
                    _display.Paint += display_Paint;
                    _display.MouseUp += display_MouseUp;
                    _display.MouseMove += display_MouseMove;
                    _display.MouseDown += display_MouseDown;
                    _display.DragEnter += unitListDrag;
                    _display.DragDrop += unitListDrop;
                }
            }
        }
        /// <summary>
        /// A context menu container. Clicks are handled on its items, not on the strip, so the
        /// setter only stores the reference.
        /// </summary>
        internal virtual ContextMenuStrip mnuAdd
        {
            get { return _mnuAdd; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuAdd = value; }
        }
        /// <summary>
        /// This item's setter follows the same remove, store and add pattern as display, with one
        /// Click handler.
        /// </summary>
        internal virtual ToolStripMenuItem mnuAddUnit
        {
            get { return _mnuAddUnit; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Unhooking first means a menu item that is swapped out no longer calls
                // mnuAddUnit_Click.
                if (_mnuAddUnit != null)
                {
                    _mnuAddUnit.Click -= mnuAddUnit_Click;
                }

                // The new reference is stored only after the old instance has been detached.
                _mnuAddUnit = value;
                if (_mnuAddUnit != null)
                {
                    // Attaching only to a non-null value lets callers clear the item without a
                    // null-reference failure.
                    _mnuAddUnit.Click += mnuAddUnit_Click;
                }
            }
        }
        /// <summary>
        /// Uses the same pattern for the custom-add item. After any sequence of assignments,
        /// mnuAddCustom_Click is subscribed only on the current instance.
        /// </summary>
        internal virtual ToolStripMenuItem mnuAddCustom
        {
            get { return _mnuAddCustom; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old item is detached first, so a discarded item cannot trigger
                // mnuAddCustom_Click.
                if (_mnuAddCustom != null)
                {
                    _mnuAddCustom.Click -= mnuAddCustom_Click;
                }

                _mnuAddCustom = value;
                if (_mnuAddCustom != null)
                {
                    _mnuAddCustom.Click += mnuAddCustom_Click;
                }
            }
        }
        /// <summary>
        /// The container for the unit context menu. Like mnuAdd, it has no handler, and each of its
        /// items below wires its own Click.
        /// </summary>
        internal virtual ContextMenuStrip mnuUnit
        {
            get { return _mnuUnit; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuUnit = value; }
        }
        /// <summary>
        /// Holds the worktop-add item of the unit menu. Its Click is routed to
        /// mnuUnitAddWorktop_Click on the current instance only.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitAddWorktop
        {
            get { return _mnuUnitAddWorktop; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The remove-before-store order keeps the handler from staying on an item that is
                // no longer referenced by the form.
                if (_mnuUnitAddWorktop != null)
                {
                    _mnuUnitAddWorktop.Click -= mnuUnitAddWorktop_Click;
                }

                _mnuUnitAddWorktop = value;
                if (_mnuUnitAddWorktop != null)
                {
                    _mnuUnitAddWorktop.Click += mnuUnitAddWorktop_Click;
                }
            }
        }
        /// <summary>
        /// Holds the worktop-delete item. It is wired like its add counterpart, with a separate
        /// handler, so the add and delete actions never share a method.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitDeleteWorktop
        {
            get { return _mnuUnitDeleteWorktop; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching first prevents a duplicate call when a new item replaces the old one
                // while both are still shown.
                if (_mnuUnitDeleteWorktop != null)
                {
                    _mnuUnitDeleteWorktop.Click -= mnuUnitDeleteWorktop_Click;
                }

                _mnuUnitDeleteWorktop = value;
                if (_mnuUnitDeleteWorktop != null)
                {
                    _mnuUnitDeleteWorktop.Click += mnuUnitDeleteWorktop_Click;
                }
            }
        }
        /// <summary>
        /// Holds the light-add item of the unit menu, which is routed to mnuUnitAddLight_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitAddLight
        {
            get { return _mnuUnitAddLight; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old instance is unhooked before the reassignment, following the same rule as
                // every other evented property here.
                if (_mnuUnitAddLight != null)
                {
                    _mnuUnitAddLight.Click -= mnuUnitAddLight_Click;
                }

                _mnuUnitAddLight = value;
                if (_mnuUnitAddLight != null)
                {
                    _mnuUnitAddLight.Click += mnuUnitAddLight_Click;
                }
            }
        }
        /// <summary>
        /// Holds the light-delete item of the unit menu, routed to mnuUnitDeleteLight_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitDeleteLight
        {
            get { return _mnuUnitDeleteLight; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // If the previous item is null, as on first assignment, the removal step is
                // skipped and only the add step runs.
                if (_mnuUnitDeleteLight != null)
                {
                    _mnuUnitDeleteLight.Click -= mnuUnitDeleteLight_Click;
                }

                _mnuUnitDeleteLight = value;
                if (_mnuUnitDeleteLight != null)
                {
                    _mnuUnitDeleteLight.Click += mnuUnitDeleteLight_Click;
                }
            }
        }
        /// <summary>
        /// Holds the hinge item of the unit menu, routed to mnuUnitHinge_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitHinge
        {
            get { return _mnuUnitHinge; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Removal happens on the old reference before it is overwritten, so that reference
                // is still reachable for unhooking.
                if (_mnuUnitHinge != null)
                {
                    _mnuUnitHinge.Click -= mnuUnitHinge_Click;
                }

                _mnuUnitHinge = value;
                if (_mnuUnitHinge != null)
                {
                    _mnuUnitHinge.Click += mnuUnitHinge_Click;
                }
            }
        }
        /// <summary>
        /// Holds the height item of the unit menu, routed to mnuUnitHeight_Click. It is separate
        /// from mnuSurfaceHeight and mnuCorniceHeight, which have their own handlers.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitHeight
        {
            get { return _mnuUnitHeight; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same unhook step: the old item loses its subscription before the swap.
                if (_mnuUnitHeight != null)
                {
                    _mnuUnitHeight.Click -= mnuUnitHeight_Click;
                }

                _mnuUnitHeight = value;
                if (_mnuUnitHeight != null)
                {
                    _mnuUnitHeight.Click += mnuUnitHeight_Click;
                }
            }
        }
        /// <summary>
        /// Holds the rotate item of the unit menu, routed to mnuUnitRotate_Click. Surface and
        /// selection rotation are wired to different handlers.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitRotate
        {
            get { return _mnuUnitRotate; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The previous item is detached first, so a single click cannot start two
                // rotations through two subscribed items.
                if (_mnuUnitRotate != null)
                {
                    _mnuUnitRotate.Click -= mnuUnitRotate_Click;
                }

                _mnuUnitRotate = value;
                if (_mnuUnitRotate != null)
                {
                    _mnuUnitRotate.Click += mnuUnitRotate_Click;
                }
            }
        }
        /// <summary>
        /// Holds the delete item of the unit menu, routed to mnuUnitDelete_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitDelete
        {
            get { return _mnuUnitDelete; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching before storing prevents a stale item from triggering a second delete
                // call.
                if (_mnuUnitDelete != null)
                {
                    _mnuUnitDelete.Click -= mnuUnitDelete_Click;
                }

                _mnuUnitDelete = value;
                if (_mnuUnitDelete != null)
                {
                    _mnuUnitDelete.Click += mnuUnitDelete_Click;
                }
            }
        }
        /// <summary>
        /// Holds the properties item of the unit menu, routed to mnuUnitProperties_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuUnitProperties
        {
            get { return _mnuUnitProperties; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The usual unhook of the outgoing item. A null previous value skips this block.
                if (_mnuUnitProperties != null)
                {
                    _mnuUnitProperties.Click -= mnuUnitProperties_Click;
                }

                _mnuUnitProperties = value;
                if (_mnuUnitProperties != null)
                {
                    _mnuUnitProperties.Click += mnuUnitProperties_Click;
                }
            }
        }
        /// <summary>
        /// The container for the wall context menu. It has no handler, and its six items below
        /// carry the clicks.
        /// </summary>
        internal virtual ContextMenuStrip mnuWall
        {
            get { return _mnuWall; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuWall = value; }
        }
        /// <summary>
        /// Holds the door-add item of the wall menu, routed to mnuWallAddDoor_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWallAddDoor
        {
            get { return _mnuWallAddDoor; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The outgoing item is unhooked so mnuWallAddDoor_Click runs only for the current
                // one.
                if (_mnuWallAddDoor != null)
                {
                    _mnuWallAddDoor.Click -= mnuWallAddDoor_Click;
                }

                _mnuWallAddDoor = value;
                if (_mnuWallAddDoor != null)
                {
                    _mnuWallAddDoor.Click += mnuWallAddDoor_Click;
                }
            }
        }
        /// <summary>
        /// Holds the window-add item of the wall menu, routed to mnuWallAddWindow_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWallAddWindow
        {
            get { return _mnuWallAddWindow; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The same remove step as the other wall items.
                if (_mnuWallAddWindow != null)
                {
                    _mnuWallAddWindow.Click -= mnuWallAddWindow_Click;
                }

                _mnuWallAddWindow = value;
                if (_mnuWallAddWindow != null)
                {
                    _mnuWallAddWindow.Click += mnuWallAddWindow_Click;
                }
            }
        }
        /// <summary>
        /// Holds the tiles-add item of the wall menu, routed to mnuWallAddTiles_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWallAddTiles
        {
            get { return _mnuWallAddTiles; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching first keeps the handler count on any instance at zero or one.
                if (_mnuWallAddTiles != null)
                {
                    _mnuWallAddTiles.Click -= mnuWallAddTiles_Click;
                }

                _mnuWallAddTiles = value;
                if (_mnuWallAddTiles != null)
                {
                    _mnuWallAddTiles.Click += mnuWallAddTiles_Click;
                }
            }
        }
        /// <summary>
        /// Holds the doors-delete item of the wall menu, routed to mnuWallDeleteDoors_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWallDeleteDoors
        {
            get { return _mnuWallDeleteDoors; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The previous item is unhooked before the new reference is taken.
                if (_mnuWallDeleteDoors != null)
                {
                    _mnuWallDeleteDoors.Click -= mnuWallDeleteDoors_Click;
                }

                _mnuWallDeleteDoors = value;
                if (_mnuWallDeleteDoors != null)
                {
                    _mnuWallDeleteDoors.Click += mnuWallDeleteDoors_Click;
                }
            }
        }
        /// <summary>
        /// Holds the windows-delete item of the wall menu, routed to mnuWallDeleteWindows_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWallDeleteWindows
        {
            get { return _mnuWallDeleteWindows; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The standard detach of the outgoing instance.
                if (_mnuWallDeleteWindows != null)
                {
                    _mnuWallDeleteWindows.Click -= mnuWallDeleteWindows_Click;
                }

                _mnuWallDeleteWindows = value;
                if (_mnuWallDeleteWindows != null)
                {
                    _mnuWallDeleteWindows.Click += mnuWallDeleteWindows_Click;
                }
            }
        }
        /// <summary>
        /// Holds the tiles-delete item of the wall menu, routed to mnuWallDeleteTiles_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWallDeleteTiles
        {
            get { return _mnuWallDeleteTiles; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Unhooking here stops a discarded item from still acting on the wall's tiles.
                if (_mnuWallDeleteTiles != null)
                {
                    _mnuWallDeleteTiles.Click -= mnuWallDeleteTiles_Click;
                }

                _mnuWallDeleteTiles = value;
                if (_mnuWallDeleteTiles != null)
                {
                    _mnuWallDeleteTiles.Click += mnuWallDeleteTiles_Click;
                }
            }
        }
        /// <summary>
        /// The container for the window context menu. Its delete and properties items wire their
        /// own handlers.
        /// </summary>
        internal virtual ContextMenuStrip mnuWindow
        {
            get { return _mnuWindow; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuWindow = value; }
        }
        /// <summary>
        /// Holds the delete item of the window menu, routed to mnuWindowDelete_Click, which is
        /// separate from the wall menu's windows-delete handler.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWindowDelete
        {
            get { return _mnuWindowDelete; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The usual detach step for the outgoing item.
                if (_mnuWindowDelete != null)
                {
                    _mnuWindowDelete.Click -= mnuWindowDelete_Click;
                }

                _mnuWindowDelete = value;
                if (_mnuWindowDelete != null)
                {
                    _mnuWindowDelete.Click += mnuWindowDelete_Click;
                }
            }
        }
        /// <summary>
        /// Holds the properties item of the window menu, routed to mnuWindowProperties_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuWindowProperties
        {
            get { return _mnuWindowProperties; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The outgoing item is unhooked before replacement.
                if (_mnuWindowProperties != null)
                {
                    _mnuWindowProperties.Click -= mnuWindowProperties_Click;
                }

                _mnuWindowProperties = value;
                if (_mnuWindowProperties != null)
                {
                    _mnuWindowProperties.Click += mnuWindowProperties_Click;
                }
            }
        }
        /// <summary>
        /// The container for the light context menu, with no handler of its own.
        /// </summary>
        internal virtual ContextMenuStrip mnuLight
        {
            get { return _mnuLight; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuLight = value; }
        }
        /// <summary>
        /// Holds the delete item of the light menu, routed to mnuLightDelete_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuLightDelete
        {
            get { return _mnuLightDelete; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The same remove-then-store order as every evented property in this class.
                if (_mnuLightDelete != null)
                {
                    _mnuLightDelete.Click -= mnuLightDelete_Click;
                }

                _mnuLightDelete = value;
                if (_mnuLightDelete != null)
                {
                    _mnuLightDelete.Click += mnuLightDelete_Click;
                }
            }
        }
        /// <summary>
        /// Holds the properties item of the light menu, routed to mnuLightProperties_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuLightProperties
        {
            get { return _mnuLightProperties; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The previous instance loses its Click subscription first.
                if (_mnuLightProperties != null)
                {
                    _mnuLightProperties.Click -= mnuLightProperties_Click;
                }

                _mnuLightProperties = value;
                if (_mnuLightProperties != null)
                {
                    _mnuLightProperties.Click += mnuLightProperties_Click;
                }
            }
        }
        /// <summary>
        /// The container for the surface context menu. Its items are spread through this class:
        /// rotate, height and delete here, then fillet and properties further down.
        /// </summary>
        internal virtual ContextMenuStrip mnuSurface
        {
            get { return _mnuSurface; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuSurface = value; }
        }
        /// <summary>
        /// Holds the rotate item of the surface menu, routed to mnuSurfaceRotate_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSurfaceRotate
        {
            get { return _mnuSurfaceRotate; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching first, as elsewhere.
                if (_mnuSurfaceRotate != null)
                {
                    _mnuSurfaceRotate.Click -= mnuSurfaceRotate_Click;
                }

                _mnuSurfaceRotate = value;
                if (_mnuSurfaceRotate != null)
                {
                    _mnuSurfaceRotate.Click += mnuSurfaceRotate_Click;
                }
            }
        }
        /// <summary>
        /// Holds the height item of the surface menu, routed to mnuSurfaceHeight_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSurfaceHeight
        {
            get { return _mnuSurfaceHeight; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The outgoing item is unhooked before the field changes.
                if (_mnuSurfaceHeight != null)
                {
                    _mnuSurfaceHeight.Click -= mnuSurfaceHeight_Click;
                }

                _mnuSurfaceHeight = value;
                if (_mnuSurfaceHeight != null)
                {
                    _mnuSurfaceHeight.Click += mnuSurfaceHeight_Click;
                }
            }
        }
        /// <summary>
        /// Holds the delete item of the surface menu, routed to mnuSurfaceDelete_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSurfaceDelete
        {
            get { return _mnuSurfaceDelete; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach step.
                if (_mnuSurfaceDelete != null)
                {
                    _mnuSurfaceDelete.Click -= mnuSurfaceDelete_Click;
                }

                _mnuSurfaceDelete = value;
                if (_mnuSurfaceDelete != null)
                {
                    _mnuSurfaceDelete.Click += mnuSurfaceDelete_Click;
                }
            }
        }
        /// <summary>
        /// The container for the cornice context menu, with its height, flip and delete items
        /// below.
        /// </summary>
        internal virtual ContextMenuStrip mnuCornice
        {
            get { return _mnuCornice; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuCornice = value; }
        }
        /// <summary>
        /// Holds the height item of the cornice menu, routed to mnuCorniceHeight_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuCorniceHeight
        {
            get { return _mnuCorniceHeight; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old item is unhooked first.
                if (_mnuCorniceHeight != null)
                {
                    _mnuCorniceHeight.Click -= mnuCorniceHeight_Click;
                }

                _mnuCorniceHeight = value;
                if (_mnuCorniceHeight != null)
                {
                    _mnuCorniceHeight.Click += mnuCorniceHeight_Click;
                }
            }
        }
        /// <summary>
        /// Holds the flip item of the cornice menu, routed to mnuCorniceFlip_Click, which is
        /// distinct from mnuSelectionFlip_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuCorniceFlip
        {
            get { return _mnuCorniceFlip; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The standard removal of the outgoing subscription.
                if (_mnuCorniceFlip != null)
                {
                    _mnuCorniceFlip.Click -= mnuCorniceFlip_Click;
                }

                _mnuCorniceFlip = value;
                if (_mnuCorniceFlip != null)
                {
                    _mnuCorniceFlip.Click += mnuCorniceFlip_Click;
                }
            }
        }
        /// <summary>
        /// Holds the delete item of the cornice menu, routed to mnuCorniceDelete_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuCorniceDelete
        {
            get { return _mnuCorniceDelete; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching keeps a replaced item from firing the delete.
                if (_mnuCorniceDelete != null)
                {
                    _mnuCorniceDelete.Click -= mnuCorniceDelete_Click;
                }

                _mnuCorniceDelete = value;
                if (_mnuCorniceDelete != null)
                {
                    _mnuCorniceDelete.Click += mnuCorniceDelete_Click;
                }
            }
        }
        /// <summary>
        /// Holds the save-file dialog. Like the open dialog, it has no event wiring here.
        /// </summary>
        internal virtual SaveFileDialog SaveFileDialog
        {
            get { return _SaveFileDialog; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _SaveFileDialog = value; }
        }
        /// <summary>
        /// The container for the selection context menu. Its rotate, delete, mirror and flip items
        /// each wire their own handler.
        /// </summary>
        internal virtual ContextMenuStrip mnuSelection
        {
            get { return _mnuSelection; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuSelection = value; }
        }
        /// <summary>
        /// Holds the rotate item of the selection menu, routed to mnuSelectionRotate_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSelectionRotate
        {
            get { return _mnuSelectionRotate; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The usual detach of the previous item.
                if (_mnuSelectionRotate != null)
                {
                    _mnuSelectionRotate.Click -= mnuSelectionRotate_Click;
                }

                _mnuSelectionRotate = value;
                if (_mnuSelectionRotate != null)
                {
                    _mnuSelectionRotate.Click += mnuSelectionRotate_Click;
                }
            }
        }
        /// <summary>
        /// Holds the delete item of the selection menu, routed to mnuSelectionDelete_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSelectionDelete
        {
            get { return _mnuSelectionDelete; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The outgoing item is unhooked first.
                if (_mnuSelectionDelete != null)
                {
                    _mnuSelectionDelete.Click -= mnuSelectionDelete_Click;
                }

                _mnuSelectionDelete = value;
                if (_mnuSelectionDelete != null)
                {
                    _mnuSelectionDelete.Click += mnuSelectionDelete_Click;
                }
            }
        }
        /// <summary>
        /// Holds the fillet item of the surface menu. It is grouped with the surface properties by
        /// name, not by position in this class, and is routed to mnuSurfaceFillet_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSurfaceFillet
        {
            get { return _mnuSurfaceFillet; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same remove-before-store step.
                if (_mnuSurfaceFillet != null)
                {
                    _mnuSurfaceFillet.Click -= mnuSurfaceFillet_Click;
                }

                _mnuSurfaceFillet = value;
                if (_mnuSurfaceFillet != null)
                {
                    _mnuSurfaceFillet.Click += mnuSurfaceFillet_Click;
                }
            }
        }
        /// <summary>
        /// Holds the mirror item of the selection menu, routed to mnuSelectionMirror_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSelectionMirror
        {
            get { return _mnuSelectionMirror; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching the old item first.
                if (_mnuSelectionMirror != null)
                {
                    _mnuSelectionMirror.Click -= mnuSelectionMirror_Click;
                }

                _mnuSelectionMirror = value;
                if (_mnuSelectionMirror != null)
                {
                    _mnuSelectionMirror.Click += mnuSelectionMirror_Click;
                }
            }
        }
        /// <summary>
        /// Holds the flip item of the selection menu, routed to mnuSelectionFlip_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSelectionFlip
        {
            get { return _mnuSelectionFlip; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The outgoing subscription is removed before the swap.
                if (_mnuSelectionFlip != null)
                {
                    _mnuSelectionFlip.Click -= mnuSelectionFlip_Click;
                }

                _mnuSelectionFlip = value;
                if (_mnuSelectionFlip != null)
                {
                    _mnuSelectionFlip.Click += mnuSelectionFlip_Click;
                }
            }
        }
        /// <summary>
        /// Holds the properties item of the surface menu, routed to mnuSurfaceProperties_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSurfaceProperties
        {
            get { return _mnuSurfaceProperties; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The standard detach step.
                if (_mnuSurfaceProperties != null)
                {
                    _mnuSurfaceProperties.Click -= mnuSurfaceProperties_Click;
                }

                _mnuSurfaceProperties = value;
                if (_mnuSurfaceProperties != null)
                {
                    _mnuSurfaceProperties.Click += mnuSurfaceProperties_Click;
                }
            }
        }
        /// <summary>
        /// Holds the save-selection item, routed to mnuFileSaveSelection_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuFileSaveSelection
        {
            get { return _mnuFileSaveSelection; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The previous item is unhooked first.
                if (_mnuFileSaveSelection != null)
                {
                    _mnuFileSaveSelection.Click -= mnuFileSaveSelection_Click;
                }

                _mnuFileSaveSelection = value;
                if (_mnuFileSaveSelection != null)
                {
                    _mnuFileSaveSelection.Click += mnuFileSaveSelection_Click;
                }
            }
        }
        /// <summary>
        /// Holds the merge item, routed to mnuFileMerge_Click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuFileMerge
        {
            get { return _mnuFileMerge; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching before the swap, as for every menu item here.
                if (_mnuFileMerge != null)
                {
                    _mnuFileMerge.Click -= mnuFileMerge_Click;
                }

                _mnuFileMerge = value;
                if (_mnuFileMerge != null)
                {
                    _mnuFileMerge.Click += mnuFileMerge_Click;
                }
            }
        }
        /// <summary>
        /// The toolbar is the single event source for every ToolBarButton property in this class.
        /// One ButtonClick handler receives the clicked button in its arguments and has to tell the
        /// buttons apart.
        /// </summary>
        internal virtual ToolBar ToolBar1
        {
            get { return _ToolBar1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Unhooking the old toolbar means buttons on a replaced bar no longer reach
                // ToolBar1_ButtonClick.
                if (_ToolBar1 != null)
                {
                    _ToolBar1.ButtonClick -= ToolBar1_ButtonClick;
                }

                _ToolBar1 = value;
                if (_ToolBar1 != null)
                {
                    // Subscribing here covers every button on the assigned toolbar at once, which
                    // is why the button properties below need no wiring of their own.
                    _ToolBar1.ButtonClick += ToolBar1_ButtonClick;
                }
            }
        }
        /// <summary>
        /// A toolbar button that only stores its reference. Clicks on it are handled through
        /// ToolBar1.
        /// </summary>
        internal virtual ToolBarButton butZoomAll
        {
            get { return _butZoomAll; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butZoomAll = value; }
        }
        /// <summary>
        /// Stores the reference only; ToolBar1_ButtonClick decides what a click on it does.
        /// </summary>
        internal virtual ToolBarButton butZoom
        {
            get { return _butZoom; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butZoom = value; }
        }
        /// <summary>
        /// A plain button reference with no handler of its own.
        /// </summary>
        internal virtual ToolBarButton butWorktop
        {
            get { return _butWorktop; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butWorktop = value; }
        }
        /// <summary>
        /// A plain button reference whose clicks are routed via the toolbar.
        /// </summary>
        internal virtual ToolBarButton butCornice
        {
            get { return _butCornice; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butCornice = value; }
        }
        /// <summary>
        /// Stores the reference only.
        /// </summary>
        internal virtual ToolBarButton butAlign
        {
            get { return _butAlign; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butAlign = value; }
        }
        /// <summary>
        /// A plain button reference, separate from SizeGrid and butGridSize.
        /// </summary>
        internal virtual ToolBarButton butMoveGrid
        {
            get { return _butMoveGrid; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butMoveGrid = value; }
        }
        /// <summary>
        /// Stores the reference only. Clicks arrive through ToolBar1 like the other buttons.
        /// </summary>
        internal virtual ToolBarButton butGridSize
        {
            get { return _butGridSize; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butGridSize = value; }
        }
        /// <summary>
        /// A plain button reference whose clicks are handled by ToolBar1_ButtonClick.
        /// </summary>
        internal virtual ToolBarButton butOptions
        {
            get { return _butOptions; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butOptions = value; }
        }
        /// <summary>
        /// A plain button reference, used by the name exactly as it stands.
        /// </summary>
        internal virtual ToolBarButton Help_
        {
            get { return _Help_; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Help_ = value; }
        }
        /// <summary>
        /// A plain button reference, separate from the Cost property above.
        /// </summary>
        internal virtual ToolBarButton butCosts
        {
            get { return _butCosts; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _butCosts = value; }
        }
        /// <summary>
        /// The status-bar label. It has no events and serves only as a holder for the control that
        /// displays text.
        /// </summary>
        internal virtual ToolStripStatusLabel ToolStripStatusLabel1
        {
            get { return _ToolStripStatusLabel1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ToolStripStatusLabel1 = value; }
        }
        #endregion
    }

}
