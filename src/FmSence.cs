/*
 * Manages the project's scenes from a single dockable form. It mirrors each ESence in
 * Global.Project.Sences with an SESence in the editor's SEProject.SESences, and keeps both lists
 * and Global.Project.CurrentSence in step. It raises the matching event for creations, deletions
 * and selections. Public edits change state first, then register with HistoryRecordsCreator an
 * undo closure over the captured prior state and a redo closure that repeats the change. The host
 * calls Loaded before Initialize, and Loaded must run before deleting or clearing, which reach
 * events through senceEditor1.FmSence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GlobalPublic;
using CustomEntity;
using MMWindow;
using ModuleInterface;
using ModuleCreator;
using WeifenLuo.WinFormsUI.Docking;

namespace MMSenceV2Moudle
{
    public partial class FmSence : DockContentModule, ISencePlugin, IDockContentPlugin, INoticePlugin, IMenuPlugin
    {
        #region 设计器
        /// <summary>
        /// Reached only through Instance. HideOnClose makes closing the panel hide it, so the one
        /// form survives and can be shown again.
        /// </summary>
        private FmSence()
        {
            InitializeComponent();
            HideOnClose = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }
        #endregion

        #region 单件实现

        private static FmSence instance;
        private static readonly object syncRoot = new object();
        /// <summary>
        /// instance is assigned only inside the lock and never reset, so every caller gets the same
        /// form.
        /// </summary>
        public static FmSence Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new FmSence();
                    }
                }
                return instance;
            }
        }
        #endregion

        #region 自定义事件
        /// <summary>
        /// 场景被创建
        /// </summary>
        public event Action<ESence> SenceCreated;

        /// <summary>
        /// 场景被插入
        /// </summary>
        public event Action<int, ESence> SenceInserted;

        /// <summary>
        /// 场景被删除
        /// </summary>
        public event Action<ESence> SenceDeleted;

        /// <summary>
        /// 场景发生改变
        /// </summary>
        public event Action<ESence> SenceChanged;

        /// <summary>
        /// 场景被选中
        /// </summary>
        public event Action<ESence> SenceSelected;
        #endregion

        #region 菜单部分
        /// <summary>
        /// Backing field for MenuTag; nothing else here reads it.
        /// </summary>
        private object menuTag;
        #endregion

        #region 自定义事件函数
        /// <summary>
        /// These raisers are protected internal so the editor can raise them through its FmSence
        /// reference, as the delete and clear paths do; a null scene passed to OnSenceSelected
        /// means there is no current scene.
        /// </summary>
        protected internal virtual void OnSenceCreated(ESence sence)
        {
            SenceCreated?.Invoke(sence);
        }

        protected internal virtual void OnSenceInserted(int index, ESence sence)
        {
            SenceInserted?.Invoke(index, sence);
        }

        protected internal virtual void OnSenceDeleted(ESence sence)
        {
            SenceDeleted?.Invoke(sence);
        }

        protected internal virtual void OnSenceChanged(ESence sence)
        {
            SenceChanged?.Invoke(sence);
        }

        protected internal virtual void OnSenceSelected(ESence sence)
        {
            SenceSelected?.Invoke(sence);
        }
        #endregion

        #region 自定义函数
        /// <summary>
        /// 导入（插入）场景
        /// </summary>
        public void ImportSence()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;
            // The Filter strings are joined directly, so each opener's Filter must start with its
            // own '|' to keep the dialog's description/pattern pairs aligned.
            ofd.Filter = "所有可支持的类型|*.jpg;*.png;*.bmp" + OpenSenceTypeCreator.FilterExtension;
            ofd.Filter += "|jpg(*.jpg)|*.jpg";
            ofd.Filter += "|bmp(*.bmp)|*.bmp";
            ofd.Filter += "|png(*.png)|*.png";
            OpenSenceTypeCreator.Instances.ForEach(o => ofd.Filter += o.Filter);
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string[] paths = ofd.FileNames;
                // The limit counts the whole selection at once: with 3 scenes and 3 chosen files,
                // 6 > 5, so a logged-out user gets the message and no file is imported.
                if (paths.Length + Global.Project.Sences.Count > 5 && !Global.UserInfo.IsLogin)
                {
                    MessageBox.Show("未登录的用户只能创建五个场景！");
                }
                else
                {
                    paths.ToList().ForEach(s =>
                    {
                        // A true result means a registered opener handled the path; return ends
                        // only this lambda call, so the loop goes on to the next path without
                        // making an image scene.
                        if (OpenSenceTypeCreator.OpenSence(s))
                        {
                            return;
                        }
                        this.CreateSence(s);
                    });
                }
            }
            ofd.Dispose();
        }

        /// <summary>
        /// 创建场景
        /// </summary>
        public void CreateSence(string senceImagePath)
        {
            // This overload records history: undo deletes this same SESence object, and redo adds
            // it back through the private overload, which checks the five-scene limit again.
            SESence sESence = SESence.LoadFromPath(senceImagePath);
            this.CreateSence(sESence);
            HistoryRecordsCreator.Instance.CreateUndoOperate("添加场景", () =>
            {
                this.DeleteSence(sESence);
            });
            HistoryRecordsCreator.Instance.CreateRedoAction(()=>
            {
                this.CreateSence(sESence);
            });
        }

        /// <summary>
        /// Wraps an existing ESence without recording an undo entry.
        /// </summary>
        public void CreateSence(ESence sence)
        {
            SESence sESence = SESence.LoadFromESence(sence);
            this.CreateSence(sESence);
        }

        /// <summary>
        /// 创建场景
        /// </summary>
        /// <param name="sESence"></param>
        private void CreateSence(SESence sESence)
        {
            // Count + 1 > 5 rejects the sixth scene: with 5 scenes, 6 > 5, so a logged-out user
            // sees the message and nothing changes.
            if (Global.Project.Sences.Count + 1 > 5 && !Global.UserInfo.IsLogin)
            {
                MessageBox.Show("未登录的用户只能创建五个场景！");
            }
            else
            {
                // The project list and event come before the editor list, and SetCurrentSence then
                // raises SenceSelected for the new scene.
                Global.Project.Sences.Add(sESence.eSence);
                OnSenceCreated(sESence.eSence);
                senceEditor1.SEProject.SESences.Add(sESence);
                sESence.Invalidate();
                SetCurrentSence(sESence);
            }
        }

        private void ClearCurrentSence()
        {
            Global.Project.CurrentSence = null;
            OnSenceSelected(null);
        }

        /// <summary>
        /// Records no history, which is why the undo and redo closures call this overload. Null
        /// clears the selection. Selecting the scene that is already current raises no event and
        /// does not repaint.
        /// </summary>
        private void SetCurrentSence(SESence sESence)
        {
            if (sESence == null)
            {
                Global.Project.CurrentSence = null;
                OnSenceSelected(null);
            }
            else
            {
                if (Global.Project.CurrentSence != sESence.eSence)
                {
                    Global.Project.CurrentSence = sESence.eSence;
                    OnSenceSelected(sESence.eSence);

                    sESence.Invalidate();
                }
            }
        }

        /// <summary>
        /// History is recorded only when the selection changes. The closures hold ESence values and
        /// call GetSESence when they run; if a scene is no longer in the editor, the lookup returns
        /// null and the selection is cleared.
        /// </summary>
        public void SetCurrentSence(ESence sence)
        {
            if (sence != Global.Project.CurrentSence)
            {
                ESence lastCurrentSence = Global.Project.CurrentSence;
                this.SetCurrentSence(GetSESence(sence));
                HistoryRecordsCreator.Instance.CreateUndoOperate("选择场景", () =>
                {
                    this.SetCurrentSence(GetSESence(lastCurrentSence));
                });
                HistoryRecordsCreator.Instance.CreateRedoAction(() =>
                {
                    this.SetCurrentSence(GetSESence(sence));
                });
            }
        }

        /// <summary>
        /// Used by the undo of CreateSence(string). If the deleted scene was current and scenes
        /// remain, the new current index is ZIndex - 1, clamped to 0: ZIndex 3 picks Sences[2], and
        /// ZIndex 0 picks Sences[0].
        /// </summary>
        private void DeleteSence(SESence sESence)
        {
            Global.Project.Sences.Remove(sESence.eSence);
            OnSenceDeleted(sESence.eSence);
            senceEditor1.SEProject.SESences.Remove(sESence);

            if (Global.Project.CurrentSence == sESence.eSence && Global.Project.Sences.Count > 0)
            {
                SetCurrentSence(GetSESence(Global.Project.Sences[Math.Max(sESence.eSence.ZIndex - 1, 0)]));
            }
            else if (Global.Project.CurrentSence == sESence.eSence)
            {
                ClearCurrentSence();
            }
        }

        /// <summary>
        /// 删除选中场景
        /// </summary>
        public void DeleteSelectedSence()
        {
            // Keyed by ZIndex so undo can put scenes back at their old positions; Dictionary.Add
            // throws if two selected scenes share a ZIndex.
            Dictionary<int, SESence> sESenceDic = new Dictionary<int, SESence>();
            senceEditor1.SEProject.SESences.SelectedSESences.ForEach(s => sESenceDic.Add(s.ZIndex, s));
            sESenceDic.Select(s => s.Value).ToList().ForEach(s =>
            {
                Global.Project.Sences.Remove(s.eSence);
                senceEditor1.FmSence.OnSenceDeleted(s.eSence);
                senceEditor1.SEProject.SESences.Remove(s);
            });

            //删除场景后，如果项目显示场景的场景对象不在显示场景列表内
            if (!senceEditor1.SEProject.SESences.OfType<SESence>().Select(s => s.eSence).Contains(Global.Project.CurrentSence))
            {
                if (senceEditor1.SEProject.SESences.Count > 0)
                {
                    //当前场景（显示的场景）指向到最后一个
                    SetCurrentSence(senceEditor1.SEProject.SESences[senceEditor1.SEProject.SESences.Count - 1]);
                }
                else
                {
                    //当前场景（显示的场景）置空
                    ClearCurrentSence();
                }
            }

            HistoryRecordsCreator.Instance.CreateUndoOperate("删除选中的场景", () =>
            {
                // Reinserting in ascending key order restores positions when each ZIndex equals
                // its list index: deleting 1 and 3 from [A,B,C,D] leaves [A,C]; B at 1 gives
                // [A,B,C], then D at 3 gives [A,B,C,D].
                sESenceDic.OrderBy(s => s.Key).ToList().ForEach(s =>
                {
                    Global.Project.Sences.Insert(s.Key, s.Value.eSence);
                    senceEditor1.FmSence.OnSenceInserted(s.Key, s.Value.eSence);
                    senceEditor1.SEProject.SESences.Insert(s.Key, s.Value);
                });
                // After undo, the selection becomes exactly the restored scenes, in position
                // order.
                senceEditor1.SEProject.SESences.SelectedSESences.Clear();
                sESenceDic.OrderBy(s => s.Key).ToList().ForEach(s => { senceEditor1.SEProject.SESences.SelectedSESences.Add(s.Value); });
                this.Invalidate();
            });
            HistoryRecordsCreator.Instance.CreateRedoAction(() =>
            {
                sESenceDic.Select(s => s.Value).ToList().ForEach(s =>
                {
                    Global.Project.Sences.Remove(s.eSence);
                    senceEditor1.FmSence.OnSenceDeleted(s.eSence);
                    senceEditor1.SEProject.SESences.Remove(s);
                });
            });
        }

        /// <summary>
        /// 清空场景
        /// </summary>
        public void CleanSence()
        {
            // The lists are copied before anything is removed, so undo can re-add the same objects
            // after the editor list is emptied.
            List<SESence> sESencesBackup = new List<SESence>();
            List<SESence> selectedSESencesBackup = new List<SESence>();
            senceEditor1.SEProject.SESences.OfType<SESence>().ToList().ForEach(s => sESencesBackup.Add(s));
            senceEditor1.SEProject.SESences.SelectedSESences.ForEach(s => selectedSESencesBackup.Add(s));
            sESencesBackup.ForEach(s =>
            {
                Global.Project.Sences.Remove(s.eSence);
                senceEditor1.FmSence.OnSenceDeleted(s.eSence);
            });
            // Project entries and events are handled per scene above, but the editor list is
            // emptied in one call.
            senceEditor1.SEProject.SESences.Clear();

            //清空场景后，如果项目显示场景的场景对象不在显示场景列表内
            if (!senceEditor1.SEProject.SESences.OfType<SESence>().Select(s => s.eSence).Contains(Global.Project.CurrentSence))
            {
                if (senceEditor1.SEProject.SESences.Count > 0)
                {
                    //当前场景（显示的场景）指向到最后一个
                    SetCurrentSence(senceEditor1.SEProject.SESences[senceEditor1.SEProject.SESences.Count - 1]);
                }
                else
                {
                    //当前场景（显示的场景）置空
                    ClearCurrentSence();
                }
            }

            HistoryRecordsCreator.Instance.CreateUndoOperate("清空场景", () =>
            {
                // The selection is restored before the scenes are appended with Add in their
                // former order.
                senceEditor1.SEProject.SESences.SelectedSESences.Clear();
                selectedSESencesBackup.ForEach(s => senceEditor1.SEProject.SESences.SelectedSESences.Add(s));
                sESencesBackup.ForEach(s =>
                {
                    Global.Project.Sences.Add(s.eSence);
                    senceEditor1.FmSence.OnSenceCreated(s.eSence);
                    senceEditor1.SEProject.SESences.Add(s);
                });
                this.Invalidate();
            });
            HistoryRecordsCreator.Instance.CreateRedoAction(() =>
            {
                sESencesBackup.ForEach(s =>
                {
                    Global.Project.Sences.Remove(s.eSence);
                    senceEditor1.FmSence.OnSenceDeleted(s.eSence);
                });
                senceEditor1.SEProject.SESences.Clear();
            });
        }

        /// <summary>
        /// 移动场景位置
        /// </summary>
        /// <param name="fromIndex"></param>
        /// <param name="toIndex"></param>
        public void MoveSence(int fromIndex, int toIndex)
        {
            // Redo repeats the original move, so for a move from 0 to 2, undo runs Move(2, 0) and
            // redo runs Move(0, 2) again.
            senceEditor1.SEProject.SESences.Move(fromIndex, toIndex);
            // This entry is labelled with the same text as a selection step. Undo performs the
            // reverse move, from toIndex back to fromIndex.
            HistoryRecordsCreator.Instance.CreateUndoOperate("选择场景", () =>
            {
                senceEditor1.SEProject.SESences.Move(toIndex, fromIndex);
            });
            HistoryRecordsCreator.Instance.CreateRedoAction(() =>
            {
                senceEditor1.SEProject.SESences.Move(fromIndex, toIndex);
            });
        }

        /// <summary>
        /// Matches by ESence reference; if the scene is not shown in the editor, nothing is
        /// refreshed.
        /// </summary>
        public void RefreshSenceThumbnail(ESence eSence)
        {
            SESence sESence = senceEditor1.SEProject.SESences.OfType<SESence>().FirstOrDefault(s => s.eSence == eSence);
            sESence?.RefreshThumbnail();
        }
        /// <summary>
        /// Returns null when no editor scene wraps eSence, and the private SetCurrentSence treats
        /// that null as clearing the selection.
        /// </summary>
        public SESence GetSESence(ESence eSence)
        {
            return senceEditor1.SEProject.SESences.OfType<SESence>().FirstOrDefault(s => s.eSence == eSence);
        }

        //IDockContentPlugin
        public void ShowDockContentUI(DockPanel dockPanel)
        {
            // Acts on Instance, the single form, and docks it as a document by default.
            Instance.Show(dockPanel, DockState.Document);
        }

        public void ShowDockContentUI(DockPanel dockPanel, DockState dockState)
        {
            Instance.Show(dockPanel, dockState);
        }
        #endregion

        #region INoticePlugin接口实现
        public void Loaded()
        {
            // Gives the editor its back-reference to this form, which the delete and clear paths
            // use to raise events.
            senceEditor1.FmSence = this;
            senceEditor1.Load();
        }

        public void Initialize()
        {
            // Builds the editor's scene list from the global project; this is skipped when no
            // project exists yet.
            if (Global.Project != null)
            {
                senceEditor1.SEProject.LoadFromEProject(Global.Project);
            }
        }
        public void RegisterEvents()
        {

        }

        /// <summary>
        /// Announces the current scene again: unlike SetCurrentSence, it raises SenceSelected and
        /// repaints even though the selection has not changed, and it records no history.
        /// </summary>
        public void TriggerModuleEvent()
        {
            if (Global.Project != null && Global.Project.CurrentSence != null)
            {
                SESence sE = senceEditor1.SEProject.SESences.OfType<SESence>().FirstOrDefault(s => s.eSence == Global.Project.CurrentSence);
                if (sE != null)
                {
                    Global.Project.CurrentSence = sE.eSence;
                    OnSenceSelected(sE.eSence);
                    sE.Invalidate();
                }
            }
        }
        public void MainClosing(FormClosingEventArgs e)
        {

        }

        public int ZIndex
        {
            get
            {
                return 0;
            }
        }
        #endregion

        #region IMenuPlugin接口实现

        /// <summary>
        /// 菜单名
        /// </summary>
        public string MenuName
        {
            get
            {
                return "menuSence";
            }
        }

        /// <summary>
        /// 菜单文本
        /// </summary>
        public string MenuText
        {
            get
            {
                return "场景";
            }
        }

        /// <summary>
        /// 菜单快捷字符
        /// </summary>
        public Keys MenuShortcutKeys
        {
            get
            {
                return Keys.F1;
            }
        }

        /// <summary>
        /// 菜单父菜单名
        /// </summary>
        public string MenuParentName
        {
            get
            {
                return "menuWindow";
            }
        }

        /// <summary>
        /// 菜单控件（包括下拉菜单中）
        /// </summary>
        public List<ToolStripItem> ToolStripItems
        {
            get
            {
                return null;
            }
        }

        public bool IsShowSeparator
        {
            get
            {
                return false;
            }
        }

        public List<ModuleInterface.IMenuPlugin> MenuSubitem
        {
            get
            {
                // Queried from MenuCreator on every read, so plug-ins registered with parent
                // "menuSence" appear as submenus.
                return MenuCreator.GetMenusByParentName(MenuName);
            }
        }

        /// <summary>
        /// 菜单单击事件
        /// </summary>
        public void MenuClick(object sender)
        {
            // The sender must be a DockPanel; any other object makes the cast throw
            // InvalidCastException.
            Instance.Show((DockPanel)sender);
        }

        /// <summary>
        /// 菜单是否显示
        /// </summary>
        public bool MenuVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 菜单是否可用
        /// </summary>
        public bool MenuEnable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 菜单Tag
        /// </summary>
        public object MenuTag
        {
            get
            {
                return menuTag;
            }
            set
            {
                menuTag = value;
            }
        }
        #endregion

        /// <summary>
        /// Explicit interface member that forwards to the form's own Enabled property.
        /// </summary>
        bool ModuleInterface.IDockContentPlugin.Enabled
        {
            get
            {
                return Enabled;
            }

            set
            {
                Enabled = value;
            }
        }
    }
}
