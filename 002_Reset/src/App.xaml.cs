/*
 * Sets up the phone application's root frame and debugging aids. The constructor hooks the global
 * exception handler, loads the XAML, then builds a PhoneApplicationFrame. That frame becomes
 * RootVisual only after its first navigation completes, so the initial screen stays up until a
 * page can render. With a debugger attached, it shows the frame-rate counter, turns off idle
 * detection, and breaks into the debugger on navigation failures and unhandled exceptions. The
 * launch, activation, deactivation and closing handlers do nothing.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Reset
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 全局异常处理程序。
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            InitializeComponent();

            // 特定于电话的初始化
            InitializePhoneApplication();

            // 显示当前配置文件的图形分析信息。
            if (Debugger.IsAttached)
            {
                // 显示当前帧速率计数器。
                Current.Host.Settings.EnableFrameRateCounter = true;

                // 禁用用户空闲检测(由 PhoneApplicationService 控制)。
                // 注意: 仅在调试模式下用于 Application 对象!
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        // 启动应用程序(例如从“开始”菜单)时执行的代码
        // 此代码在重新激活应用程序时不执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
           
        }

        // 激活应用程序(置于前台)时执行的代码
        // 此代码在首次启动应用程序时不执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 停用应用程序(发送到后台)时执行的代码
        // 此代码在应用程序关闭时不执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 应用程序关闭(例如，用户点击“后退”)时执行的代码
        // 此代码在停用应用程序时不执行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 导航到失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger this handler does nothing and leaves e.Handled untouched.
            if (Debugger.IsAttached)
            {
                // 导航已失败；中断到调试程序
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is never set here, so with or without a debugger the exception keeps going
            // past this handler.
            if (Debugger.IsAttached)
            {
                // 出现未处理的异常；中断到调试程序
                Debugger.Break();
            }
        }

        #region 特定于电话的应用程序初始化

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 请勿向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // A second call keeps the first frame rather than creating another frame and
            // subscribing the handlers twice.
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不将它设置为 RootVisual；这允许初始
            // 屏幕保持活动状态，直到准备呈现应用程序。
            RootFrame = new PhoneApplicationFrame();
            // The first Navigated event puts the frame in as RootVisual. The handler then
            // unsubscribes itself, so later navigations don't run it.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航故障
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // The flag is set only after both handlers are attached.
            phoneApplicationInitialized = true;
        }

        // 请勿向此方法中添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 将相应视觉对象设置为 RootVisual 允许创建这些视觉对象
            // 并允许其通过应用程序呈现出来。
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 删除此处理程序，因为已不再需要它
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
