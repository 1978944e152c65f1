/*
 * Code-behind for a form that creates one login rule from the inputs the user fills in. The rule
 * type dropdown decides two things: which input RegularTypeDropDownListChanged shows, and which
 * input supplies the rule's value when Button1_Click builds the LogonRegular. Button1_Click checks
 * input only for the two date types. It then fills in ID, timestamps, title, forbid flag and time
 * range, hands the object to LogonRegularHelper to store, and shows a message.
 */
namespace Jalterel.Plugin.LogonRestrict.UI
{
    using System;
    using System.Web;
    using System.Web.Security;    
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;    
    using Jalterel.Framework;
    using Jalterel.Plugin.LogonRestrict.Utils;
    using Jalterel.CMS.Controls;

    using Jalterel.Plugin.LogonRestrict.Common;

    public class AddLogonRegular : System.Web.UI.Page
    {
        protected MessagePanel Messages;

        /// <summary>
        /// Looked up from HelperFactory.Instance on every access rather than cached in a field.
        /// </summary>
        private LogonRegularHelper logonRegularHelper
        {
            get
            {
                return HelperFactory.Instance.GetHelper<LogonRegularHelper>();
            }
        }
        protected HtmlForm form1;
        protected TextBox TitleTextBox;
        protected DropDownList RegularTypeDropDownList;
        protected DropDownList WeekDropDownList;
        protected Calendar Calendar;

        protected Calendar CalendarDayMonth;
        protected DropDownList MonthDropDownList;
        protected TextBox LogonRegularValueTextBox;
        protected RadioButton IsForbidden;
        protected RadioButton IsForbidden2;
        protected TextBox FromTimeTextBox;
        protected TextBox ToTimeTextBox;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

       /// <summary>
       /// 增加登录规则
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            LogonRegular logonRegular = new LogonRegular();

            // The five type checks are independent ifs on the same dropdown value, so at most one
            // matches; a value matching none leaves LogonRegularValue at its default and the rule
            // is still saved.
            if (RegularTypeDropDownList.SelectedValue == "day")
            {
                logonRegular.LogonRegularValue = "";  //Day类型的字符串为空
            }

            if (RegularTypeDropDownList.SelectedValue == "week")
            {
                logonRegular.LogonRegularValue = WeekDropDownList.SelectedValue; //Week类型的字符串为  1 -- 7
            }

            if (RegularTypeDropDownList.SelectedValue == "month")
            {
                logonRegular.LogonRegularValue = MonthDropDownList.SelectedValue; //Month类型的字符串为  1 -- 31
            }

            if (RegularTypeDropDownList.SelectedValue == "someday")
            {
                // An ASP.NET Calendar reports DateTime.MinValue when no date is selected, so this
                // returns before anything is built or stored.
                if (Calendar.SelectedDate == DateTime.MinValue)
                {
                    Messages.ShowMessage("请选择日期！");  //未选日期时不保存
                    return;
                }
                // ToShortDateString follows the current thread culture's short date pattern, so
                // the stored text depends on the server's culture.
                logonRegular.LogonRegularValue = Calendar.SelectedDate.ToShortDateString(); //Someday类型的字符 tostring格式为 年/月/日  ds
            }

            if (RegularTypeDropDownList.SelectedValue == "daymonth")
            {
                if (CalendarDayMonth.SelectedDate == DateTime.MinValue)
                {
                    Messages.ShowMessage("请选择日期！");  //未选日期时不保存
                    return;
                }
                // Only month and day are kept, so the value carries no year; in a custom format
                // the slash is the culture's date separator, e.g. 5 March gives "03/05" where that
                // separator is a slash.
                logonRegular.LogonRegularValue = CalendarDayMonth.SelectedDate.ToString("MM/dd"); //Daymonth类型的字符 格式为 月/日
            }

            // Created and Updated each read DateTime.Now separately, so they can differ by a few
            // ticks.
            logonRegular.ID = We7Helper.CreateNewID();
            logonRegular.Created = DateTime.Now;

            logonRegular.Updated = DateTime.Now;
            logonRegular.Title = TitleTextBox.Text;

            // Any state other than IsForbidden checked, including neither radio button checked,
            // stores false.
            if (IsForbidden.Checked == true)
            {
                logonRegular.IsForbidden = true;
            }
            else
            {
                logonRegular.IsForbidden = false;
            }
            // RegularType keeps the raw dropdown value, the same strings tested above.
            logonRegular.RegularType = RegularTypeDropDownList.SelectedValue;
            // Times are stored as typed, with no parsing or format check here.
            logonRegular.FromTime = FromTimeTextBox.Text;
            logonRegular.ToTime = ToTimeTextBox.Text;
            
            // New rules always start enabled.
            logonRegular.IsEnabled = true;

            // Inputs are not cleared afterwards, so pressing the button again stores another rule
            // with a new ID.
            logonRegularHelper.AddLogonRegular(logonRegular);

            Messages.ShowMessage("成功增加登录规则！");  //提示成功
        }

        /// <summary>
        /// Shows the one input that supplies the value for the chosen type and hides the rest;
        /// "day" hides all four because its value is empty. An unmatched value changes no
        /// visibility.
        /// </summary>
        protected void RegularTypeDropDownListChanged(object sender, EventArgs e)
        {            
            if (RegularTypeDropDownList.SelectedValue == "week")
            {
                WeekDropDownList.Visible = true;
                MonthDropDownList.Visible = false;
                Calendar.Visible = false;
                CalendarDayMonth.Visible = false;
            }
            if (RegularTypeDropDownList.SelectedValue == "day")
            {
                WeekDropDownList.Visible = false;
                MonthDropDownList.Visible = false;
                Calendar.Visible = false;
                CalendarDayMonth.Visible = false;
            }
            if (RegularTypeDropDownList.SelectedValue == "month")
            {
                WeekDropDownList.Visible = false;
                MonthDropDownList.Visible = true;
                CalendarDayMonth.Visible = false;
                Calendar.Visible = false;               
            }

            if (RegularTypeDropDownList.SelectedValue == "someday")
            {
                WeekDropDownList.Visible = false;
                MonthDropDownList.Visible = false;
                CalendarDayMonth.Visible = false;
                Calendar.Visible = true;                
            }
            if (RegularTypeDropDownList.SelectedValue == "daymonth")
            {
                WeekDropDownList.Visible = false;
                MonthDropDownList.Visible = false;
                Calendar.Visible = false;
                CalendarDayMonth.Visible = true;
            }
        }
    }
}
