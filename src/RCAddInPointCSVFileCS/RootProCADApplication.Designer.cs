namespace RCAddInPointCSVFileCS
{
    using System.Diagnostics;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using System.CodeDom.Compiler;
    
    
    [GeneratedCode("Microsoft.VisualStudio.Tools.Applications.ProgrammingModel.dll", "9.0.0.0")]
    public sealed partial class RootProCADApplication : RootPro.RootProCAD.ApplicationEntryPoint, Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint
    {
        private EventHandler _Startup;
        
        private EventHandler _Shutdown;
        
        private void RootProCADApplication_Startup(object sender, System.EventArgs e)
        {
            CommandManager.AddMacroCommand("座標をCSVファイルから読み込む", new RootPro.RootProCAD.Command.MacroCommandCallback(MacroCommandLoadCSVFile));
            CommandManager.AddMacroCommand("座標をCSVファイルに書き込む", new RootPro.RootProCAD.Command.MacroCommandCallback(MacroCommandSaveCSVFile));
        }
        
        private void RootProCADApplication_Shutdown(object sender, System.EventArgs e)
        {
            CommandManager.RemoveMacroCommand(new RootPro.RootProCAD.Command.MacroCommandCallback(MacroCommandLoadCSVFile));
            CommandManager.RemoveMacroCommand(new RootPro.RootProCAD.Command.MacroCommandCallback(MacroCommandSaveCSVFile));
        }

        #region 起動時と終了時にコードを実行します

        public event System.EventHandler Startup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._Startup += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._Startup -= value;
            }
        }

        public event System.EventHandler Shutdown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._Shutdown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._Shutdown -= value;
            }
        }



        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        private void OnStartup()
        {
        }
        
        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            base.FinishInitialization();
            this.OnStartup();
            this.InternalStartup();
            if ((this._Startup != null))
            {
                this._Startup(this, System.EventArgs.Empty);
            }
        }
        
        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            if ((this._Shutdown != null))
            {
                this._Shutdown(this, System.EventArgs.Empty);
            }

            base.OnShutdown();
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        protected override string PrimaryCookie
        {
            get
            {
                return "RootProCADApplication";
            }
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(RootProCADApplication_Startup);
            this.Shutdown += new System.EventHandler(RootProCADApplication_Shutdown);
        }
        #endregion
    }

}
