namespace LORDETRA.My {
    using System;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Diagnostics;
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.ConsoleApplicationBase {
        
        public MyApplication() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer {
        
        [System.Diagnostics.DebuggerHidden()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public MyComputer() {
        }
    }
}
namespace LORDETRA.My {
    using Microsoft.VisualBasic;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [Microsoft.VisualBasic.HideModuleNameAttribute()]
    [Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal sealed partial class MyProject {
        
        [System.ComponentModel.Design.HelpKeywordAttribute("My.Computer")]
        internal static LORDETRA.My.MyComputer Computer {
            [System.Diagnostics.DebuggerHidden()]
            get {
                return m_ComputerObjectProvider.GetInstance;
            }
        }
        
        private static readonly ThreadSafeObjectProvider<LORDETRA.My.MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<LORDETRA.My.MyComputer>();
        
        [System.ComponentModel.Design.HelpKeywordAttribute("My.Application")]
        internal static LORDETRA.My.MyApplication Application {
            [System.Diagnostics.DebuggerHidden()]
            get {
                return m_AppObjectProvider.GetInstance;
            }
        }
        
        private static readonly ThreadSafeObjectProvider<LORDETRA.My.MyApplication> m_AppObjectProvider = new ThreadSafeObjectProvider<LORDETRA.My.MyApplication>();
        
        [System.ComponentModel.Design.HelpKeywordAttribute("My.User")]
        internal static Microsoft.VisualBasic.ApplicationServices.User User {
            [System.Diagnostics.DebuggerHidden()]
            get {
                return m_UserObjectProvider.GetInstance;
            }
        }
        
        private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User>();
        
        [System.ComponentModel.Design.HelpKeywordAttribute("My.Forms")]
        internal static MyForms Forms {
            [System.Diagnostics.DebuggerHidden()]
            get {
                return m_MyFormsObjectProvider.GetInstance;
            }
        }
        
        private static ThreadSafeObjectProvider<MyForms> m_MyFormsObjectProvider = new ThreadSafeObjectProvider<MyForms>();
        
        [System.ComponentModel.Design.HelpKeywordAttribute("My.WebServices")]
        internal static MyWebServices WebServices {
            [System.Diagnostics.DebuggerHidden()]
            get {
                return m_MyWebServicesObjectProvider.GetInstance;
            }
        }
        
        private static readonly ThreadSafeObjectProvider<MyWebServices> m_MyWebServicesObjectProvider = new ThreadSafeObjectProvider<MyWebServices>();
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [MyGroupCollection("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
        internal sealed partial class MyForms {
            
            [ThreadStatic()]
            private static System.Collections.Hashtable m_FormBeingCreated;

            public frm_AddD m_frm_AddD;

            public frm_AddD frm_AddD {
                get {
                    m_frm_AddD = Create__Instance__(m_frm_AddD);
                    return m_frm_AddD;
                }
                set {
                    if (((object)value == (object)m_frm_AddD)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_AddD);
                }
            }
            
            public frm_AddW m_frm_AddW;

            public frm_AddW frm_AddW {
                get {
                    m_frm_AddW = Create__Instance__(m_frm_AddW);
                    return m_frm_AddW;
                }
                set {
                    if (((object)value == (object)m_frm_AddW)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_AddW);
                }
            }
            
            public frm_Colour m_frm_Colour;

            public frm_Colour frm_Colour {
                get {
                    m_frm_Colour = Create__Instance__(m_frm_Colour);
                    return m_frm_Colour;
                }
                set {
                    if (((object)value == (object)m_frm_Colour)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_Colour);
                }
            }
            
            public frm_Display m_frm_Display;

            public frm_Display frm_Display {
                get {
                    m_frm_Display = Create__Instance__(m_frm_Display);
                    return m_frm_Display;
                }
                set {
                    if (((object)value == (object)m_frm_Display)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_Display);
                }
            }
            
            public frm_Display3D m_frm_Display3D;

            public frm_Display3D frm_Display3D {
                get {
                    m_frm_Display3D = Create__Instance__(m_frm_Display3D);
                    return m_frm_Display3D;
                }
                set {
                    if (((object)value == (object)m_frm_Display3D)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_Display3D);
                }
            }
            
            public frm_option3D m_frm_option3D;

            public frm_option3D frm_option3D {
                get {
                    m_frm_option3D = Create__Instance__(m_frm_option3D);
                    return m_frm_option3D;
                }
                set {
                    if (((object)value == (object)m_frm_option3D)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_option3D);
                }
            }
            
            public frm_PlannerPartsList m_frm_PlannerPartsList;

            public frm_PlannerPartsList frm_PlannerPartsList {
                get {
                    m_frm_PlannerPartsList = Create__Instance__(m_frm_PlannerPartsList);
                    return m_frm_PlannerPartsList;
                }
                set {
                    if (((object)value == (object)m_frm_PlannerPartsList)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_PlannerPartsList);
                }
            }
            
            public frm_PlannerSplash m_frm_PlannerSplash;

            public frm_PlannerSplash frm_PlannerSplash {
                get {
                    m_frm_PlannerSplash = Create__Instance__(m_frm_PlannerSplash);
                    return m_frm_PlannerSplash;
                }
                set {
                    if (((object)value == (object)m_frm_PlannerSplash)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_PlannerSplash);
                }
            }
            
            public frm_PlannerView m_frm_PlannerView;

            public frm_PlannerView frm_PlannerView {
                get {
                    m_frm_PlannerView = Create__Instance__(m_frm_PlannerView);
                    return m_frm_PlannerView;
                }
                set {
                    if (((object)value == (object)m_frm_PlannerView)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_PlannerView);
                }
            }
            
            public frm_PlannerViewPrintPreview m_frm_PlannerViewPrintPreview;

            public frm_PlannerViewPrintPreview frm_PlannerViewPrintPreview {
                get {
                    m_frm_PlannerViewPrintPreview = Create__Instance__(m_frm_PlannerViewPrintPreview);
                    return m_frm_PlannerViewPrintPreview;
                }
                set {
                    if (((object)value == (object)m_frm_PlannerViewPrintPreview)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_PlannerViewPrintPreview);
                }
            }
            
            public frm_Room m_frm_Room;

            public frm_Room frm_Room {
                get {
                    m_frm_Room = Create__Instance__(m_frm_Room);
                    return m_frm_Room;
                }
                set {
                    if (((object)value == (object)m_frm_Room)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_Room);
                }
            }
            
            public frm_Splash m_frm_Splash;

            public frm_Splash frm_Splash {
                get {
                    m_frm_Splash = Create__Instance__(m_frm_Splash);
                    return m_frm_Splash;
                }
                set {
                    if (((object)value == (object)m_frm_Splash)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frm_Splash);
                }
            }
            
            public frmAbout m_frmAbout;

            public frmAbout frmAbout {
                get {
                    m_frmAbout = Create__Instance__(m_frmAbout);
                    return m_frmAbout;
                }
                set {
                    if (((object)value == (object)m_frmAbout)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmAbout);
                }
            }
            
            public frmActivate m_frmActivate;

            public frmActivate frmActivate {
                get {
                    m_frmActivate = Create__Instance__(m_frmActivate);
                    return m_frmActivate;
                }
                set {
                    if (((object)value == (object)m_frmActivate)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmActivate);
                }
            }
            
            public frmCloudExport m_frmCloudExport;

            public frmCloudExport frmCloudExport {
                get {
                    m_frmCloudExport = Create__Instance__(m_frmCloudExport);
                    return m_frmCloudExport;
                }
                set {
                    if (((object)value == (object)m_frmCloudExport)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmCloudExport);
                }
            }
            
            public frmColorPicker m_frmColorPicker;

            public frmColorPicker frmColorPicker {
                get {
                    m_frmColorPicker = Create__Instance__(m_frmColorPicker);
                    return m_frmColorPicker;
                }
                set {
                    if (((object)value == (object)m_frmColorPicker)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmColorPicker);
                }
            }
            
            public frmConvertor m_frmConvertor;

            public frmConvertor frmConvertor {
                get {
                    m_frmConvertor = Create__Instance__(m_frmConvertor);
                    return m_frmConvertor;
                }
                set {
                    if (((object)value == (object)m_frmConvertor)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmConvertor);
                }
            }
            
            public frmCosts m_frmCosts;

            public frmCosts frmCosts {
                get {
                    m_frmCosts = Create__Instance__(m_frmCosts);
                    return m_frmCosts;
                }
                set {
                    if (((object)value == (object)m_frmCosts)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmCosts);
                }
            }
            
            public frmCustom m_frmCustom;

            public frmCustom frmCustom {
                get {
                    m_frmCustom = Create__Instance__(m_frmCustom);
                    return m_frmCustom;
                }
                set {
                    if (((object)value == (object)m_frmCustom)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmCustom);
                }
            }
            
            public frmCustomer m_frmCustomer;

            public frmCustomer frmCustomer {
                get {
                    m_frmCustomer = Create__Instance__(m_frmCustomer);
                    return m_frmCustomer;
                }
                set {
                    if (((object)value == (object)m_frmCustomer)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmCustomer);
                }
            }
            
            public frmExtra m_frmExtra;

            public frmExtra frmExtra {
                get {
                    m_frmExtra = Create__Instance__(m_frmExtra);
                    return m_frmExtra;
                }
                set {
                    if (((object)value == (object)m_frmExtra)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmExtra);
                }
            }
            
            public frmGrid m_frmGrid;

            public frmGrid frmGrid {
                get {
                    m_frmGrid = Create__Instance__(m_frmGrid);
                    return m_frmGrid;
                }
                set {
                    if (((object)value == (object)m_frmGrid)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmGrid);
                }
            }
            
            public frmIncrease m_frmIncrease;

            public frmIncrease frmIncrease {
                get {
                    m_frmIncrease = Create__Instance__(m_frmIncrease);
                    return m_frmIncrease;
                }
                set {
                    if (((object)value == (object)m_frmIncrease)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmIncrease);
                }
            }
            
            public frmInput m_frmInput;

            public frmInput frmInput {
                get {
                    m_frmInput = Create__Instance__(m_frmInput);
                    return m_frmInput;
                }
                set {
                    if (((object)value == (object)m_frmInput)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmInput);
                }
            }
            
            public frmMessage m_frmMessage;

            public frmMessage frmMessage {
                get {
                    m_frmMessage = Create__Instance__(m_frmMessage);
                    return m_frmMessage;
                }
                set {
                    if (((object)value == (object)m_frmMessage)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmMessage);
                }
            }
            
            public frmOptions m_frmOptions;

            public frmOptions frmOptions {
                get {
                    m_frmOptions = Create__Instance__(m_frmOptions);
                    return m_frmOptions;
                }
                set {
                    if (((object)value == (object)m_frmOptions)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmOptions);
                }
            }
            
            public frmPercent m_frmPercent;

            public frmPercent frmPercent {
                get {
                    m_frmPercent = Create__Instance__(m_frmPercent);
                    return m_frmPercent;
                }
                set {
                    if (((object)value == (object)m_frmPercent)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmPercent);
                }
            }
            
            public frmProgress m_frmProgress;

            public frmProgress frmProgress {
                get {
                    m_frmProgress = Create__Instance__(m_frmProgress);
                    return m_frmProgress;
                }
                set {
                    if (((object)value == (object)m_frmProgress)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmProgress);
                }
            }
            
            public frmProperties m_frmProperties;

            public frmProperties frmProperties {
                get {
                    m_frmProperties = Create__Instance__(m_frmProperties);
                    return m_frmProperties;
                }
                set {
                    if (((object)value == (object)m_frmProperties)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmProperties);
                }
            }
            
            public frmRotate m_frmRotate;

            public frmRotate frmRotate {
                get {
                    m_frmRotate = Create__Instance__(m_frmRotate);
                    return m_frmRotate;
                }
                set {
                    if (((object)value == (object)m_frmRotate)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmRotate);
                }
            }
            
            public frmSchedule m_frmSchedule;

            public frmSchedule frmSchedule {
                get {
                    m_frmSchedule = Create__Instance__(m_frmSchedule);
                    return m_frmSchedule;
                }
                set {
                    if (((object)value == (object)m_frmSchedule)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmSchedule);
                }
            }
            
            public frmSelectUnit m_frmSelectUnit;

            public frmSelectUnit frmSelectUnit {
                get {
                    m_frmSelectUnit = Create__Instance__(m_frmSelectUnit);
                    return m_frmSelectUnit;
                }
                set {
                    if (((object)value == (object)m_frmSelectUnit)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmSelectUnit);
                }
            }
            
            public frmUnlock m_frmUnlock;

            public frmUnlock frmUnlock {
                get {
                    m_frmUnlock = Create__Instance__(m_frmUnlock);
                    return m_frmUnlock;
                }
                set {
                    if (((object)value == (object)m_frmUnlock)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmUnlock);
                }
            }
            
            public frmWorktop m_frmWorktop;

            public frmWorktop frmWorktop {
                get {
                    m_frmWorktop = Create__Instance__(m_frmWorktop);
                    return m_frmWorktop;
                }
                set {
                    if (((object)value == (object)m_frmWorktop)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    Dispose__Instance__(ref m_frmWorktop);
                }
            }
            
            [DebuggerHidden()]
            private static T Create__Instance__<T>(T Instance) where T: System.Windows.Forms.Form, new() {
                if ((Instance == null) || Instance.IsDisposed) {
                    if ((m_FormBeingCreated != null)) {
                        if (m_FormBeingCreated.ContainsKey(typeof(T))) {
                            throw new InvalidOperationException("The form refers to itself while it is being created from its default instance.");
                        }
                    }
                    else {
                        m_FormBeingCreated = new System.Collections.Hashtable();
                    }
                    m_FormBeingCreated.Add(typeof(T), null);
                    try {
                        return new T();
                    }
                    finally {
                        m_FormBeingCreated.Remove(typeof(T));
                    }
                }
                else {
                    return Instance;
                }
            }
            
            [DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance) where T: System.Windows.Forms.Form {
                instance.Dispose();
                instance = default(T);
            }
            
            [System.Diagnostics.DebuggerHidden()]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public MyForms() {
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override bool Equals(object o) {
                return base.Equals(RuntimeHelpers.GetObjectValue(o));
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override int GetHashCode() {
                return base.GetHashCode();
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal Type GetType() {
                return typeof(MyForms);
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override string ToString() {
                return base.ToString();
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices {
            
            [System.Diagnostics.DebuggerHidden()]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override bool Equals(object o) {
                return base.Equals(RuntimeHelpers.GetObjectValue(o));
            }
            
            [System.Diagnostics.DebuggerHidden()]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override int GetHashCode() {
                return base.GetHashCode();
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            internal Type GetType() {
                return typeof(MyWebServices);
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            public override string ToString() {
                return base.ToString();
            }
            
            [DebuggerHidden()]
            private static T Create__Instance__<T>(T Instance) where T: new() {
                if ((Instance == null)) {
                    return new T();
                }
                else {
                    return Instance;
                }
            }
            
            [DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance) {
                instance = default(T);
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            [System.Diagnostics.DebuggerHidden()]
            public MyWebServices() {
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Runtime.InteropServices.ComVisible(false)]
        internal sealed class ThreadSafeObjectProvider<T> where T: new() {
            
            [ThreadStatic()]
            private static T m_ThreadStaticValue;
            
            internal T GetInstance {
                [System.Diagnostics.DebuggerHidden()]
                get {
                    if ((m_ThreadStaticValue == null)) {
                        m_ThreadStaticValue = new T();
                    }
                    return m_ThreadStaticValue;
                }
            }
            
            [System.Diagnostics.DebuggerHidden()]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider() {
            }
        }
    }
}
