namespace LANTALOR.Net.Utilities {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UIResources_Invariant {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal UIResources_Invariant() {
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LANTALOR.Net.Utilities.UIResources_Invariant", typeof(UIResources_Invariant).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Col00_Head {
            get {
                return ResourceManager.GetString("Col00_Head", resourceCulture);
            }
        }
        
        public static string Col01_Head {
            get {
                return ResourceManager.GetString("Col01_Head", resourceCulture);
            }
        }
        
        public static string Col02_Head {
            get {
                return ResourceManager.GetString("Col02_Head", resourceCulture);
            }
        }
        
        public static string Col03_Head {
            get {
                return ResourceManager.GetString("Col03_Head", resourceCulture);
            }
        }
        
        public static string Col04_Head {
            get {
                return ResourceManager.GetString("Col04_Head", resourceCulture);
            }
        }
        
        public static string Col05_Head {
            get {
                return ResourceManager.GetString("Col05_Head", resourceCulture);
            }
        }
        
        public static string Col06_Head {
            get {
                return ResourceManager.GetString("Col06_Head", resourceCulture);
            }
        }
        
        public static string Col07_Head {
            get {
                return ResourceManager.GetString("Col07_Head", resourceCulture);
            }
        }
        
        public static string Col08_Head {
            get {
                return ResourceManager.GetString("Col08_Head", resourceCulture);
            }
        }
        
        public static string Col09_Head {
            get {
                return ResourceManager.GetString("Col09_Head", resourceCulture);
            }
        }
        
        public static string Col10_Head {
            get {
                return ResourceManager.GetString("Col10_Head", resourceCulture);
            }
        }
        
        public static string Col11_Head {
            get {
                return ResourceManager.GetString("Col11_Head", resourceCulture);
            }
        }
        
        public static string Col12_Head {
            get {
                return ResourceManager.GetString("Col12_Head", resourceCulture);
            }
        }
        
        public static string Col13_Head {
            get {
                return ResourceManager.GetString("Col13_Head", resourceCulture);
            }
        }
        
        public static string Col14_Head {
            get {
                return ResourceManager.GetString("Col14_Head", resourceCulture);
            }
        }
        
        public static string Col15_Head {
            get {
                return ResourceManager.GetString("Col15_Head", resourceCulture);
            }
        }
        
        public static string Col16_Head {
            get {
                return ResourceManager.GetString("Col16_Head", resourceCulture);
            }
        }
        
        public static string Col17_Head {
            get {
                return ResourceManager.GetString("Col17_Head", resourceCulture);
            }
        }
        
        public static string Col18_Head {
            get {
                return ResourceManager.GetString("Col18_Head", resourceCulture);
            }
        }
        
        public static string Col19_Head {
            get {
                return ResourceManager.GetString("Col19_Head", resourceCulture);
            }
        }
        
        public static string Col20_Head {
            get {
                return ResourceManager.GetString("Col20_Head", resourceCulture);
            }
        }
        
        public static string Col21_Head {
            get {
                return ResourceManager.GetString("Col21_Head", resourceCulture);
            }
        }
        
        public static string Col22_Head {
            get {
                return ResourceManager.GetString("Col22_Head", resourceCulture);
            }
        }
        
        public static string Col23_Head {
            get {
                return ResourceManager.GetString("Col23_Head", resourceCulture);
            }
        }
        
        public static string Col24_Head {
            get {
                return ResourceManager.GetString("Col24_Head", resourceCulture);
            }
        }
        
        public static string Col25_Head {
            get {
                return ResourceManager.GetString("Col25_Head", resourceCulture);
            }
        }
        
        public static string DIName_AnalogInput {
            get {
                return ResourceManager.GetString("DIName_AnalogInput", resourceCulture);
            }
        }
        
        public static string DIName_AnalogOutput {
            get {
                return ResourceManager.GetString("DIName_AnalogOutput", resourceCulture);
            }
        }
        
        public static string DIName_Array {
            get {
                return ResourceManager.GetString("DIName_Array", resourceCulture);
            }
        }
        
        public static string DIName_ASCII {
            get {
                return ResourceManager.GetString("DIName_ASCII", resourceCulture);
            }
        }
        
        public static string DIName_Axis {
            get {
                return ResourceManager.GetString("DIName_Axis", resourceCulture);
            }
        }
        
        public static string DIName_Byte {
            get {
                return ResourceManager.GetString("DIName_Byte", resourceCulture);
            }
        }
        
        public static string DIName_ComPort {
            get {
                return ResourceManager.GetString("DIName_ComPort", resourceCulture);
            }
        }
        
        public static string DIName_Constant {
            get {
                return ResourceManager.GetString("DIName_Constant", resourceCulture);
            }
        }
        
        public static string DIName_ConstantASCII {
            get {
                return ResourceManager.GetString("DIName_ConstantASCII", resourceCulture);
            }
        }
        
        public static string DIName_ConstantDate {
            get {
                return ResourceManager.GetString("DIName_ConstantDate", resourceCulture);
            }
        }
        
        public static string DIName_ConstantDOM {
            get {
                return ResourceManager.GetString("DIName_ConstantDOM", resourceCulture);
            }
        }
        
        public static string DIName_ConstantDOW {
            get {
                return ResourceManager.GetString("DIName_ConstantDOW", resourceCulture);
            }
        }
        
        public static string DIName_ConstantDOY {
            get {
                return ResourceManager.GetString("DIName_ConstantDOY", resourceCulture);
            }
        }
        
        public static string DIName_ConstantFloat {
            get {
                return ResourceManager.GetString("DIName_ConstantFloat", resourceCulture);
            }
        }
        
        public static string DIName_ConstantInteger {
            get {
                return ResourceManager.GetString("DIName_ConstantInteger", resourceCulture);
            }
        }
        
        public static string DIName_Counter {
            get {
                return ResourceManager.GetString("DIName_Counter", resourceCulture);
            }
        }
        
        public static string DIName_CurrentDate {
            get {
                return ResourceManager.GetString("DIName_CurrentDate", resourceCulture);
            }
        }
        
        public static string DIName_CurrentDOM {
            get {
                return ResourceManager.GetString("DIName_CurrentDOM", resourceCulture);
            }
        }
        
        public static string DIName_CurrentDOW {
            get {
                return ResourceManager.GetString("DIName_CurrentDOW", resourceCulture);
            }
        }
        
        public static string DIName_CurrentDOY {
            get {
                return ResourceManager.GetString("DIName_CurrentDOY", resourceCulture);
            }
        }
        
        public static string DIName_CurrentTime {
            get {
                return ResourceManager.GetString("DIName_CurrentTime", resourceCulture);
            }
        }
        
        public static string DIName_FKEY_Nano {
            get {
                return ResourceManager.GetString("DIName_FKEY_Nano", resourceCulture);
            }
        }
        
        public static string DIName_Flag {
            get {
                return ResourceManager.GetString("DIName_Flag", resourceCulture);
            }
        }
        
        public static string DIName_Float {
            get {
                return ResourceManager.GetString("DIName_Float", resourceCulture);
            }
        }
        
        public static string DIName_HSC {
            get {
                return ResourceManager.GetString("DIName_HSC", resourceCulture);
            }
        }
        
        public static string DIName_HSCDone {
            get {
                return ResourceManager.GetString("DIName_HSCDone", resourceCulture);
            }
        }
        
        public static string DIName_HSCEnabled {
            get {
                return ResourceManager.GetString("DIName_HSCEnabled", resourceCulture);
            }
        }
        
        public static string DIName_HSCPreset {
            get {
                return ResourceManager.GetString("DIName_HSCPreset", resourceCulture);
            }
        }
        
        public static string DIName_Input {
            get {
                return ResourceManager.GetString("DIName_Input", resourceCulture);
            }
        }
        
        public static string DIName_KeyboardBuffer_Nano {
            get {
                return ResourceManager.GetString("DIName_KeyboardBuffer_Nano", resourceCulture);
            }
        }
        
        public static string DIName_Local {
            get {
                return ResourceManager.GetString("DIName_Local", resourceCulture);
            }
        }
        
        public static string DIName_Message {
            get {
                return ResourceManager.GetString("DIName_Message", resourceCulture);
            }
        }
        
        public static string DIName_MessageInput {
            get {
                return ResourceManager.GetString("DIName_MessageInput", resourceCulture);
            }
        }
        
        public static string DIName_Null {
            get {
                return ResourceManager.GetString("DIName_Null", resourceCulture);
            }
        }
        
        public static string DIName_Number {
            get {
                return ResourceManager.GetString("DIName_Number", resourceCulture);
            }
        }
        
        public static string DIName_Output {
            get {
                return ResourceManager.GetString("DIName_Output", resourceCulture);
            }
        }
        
        public static string DIName_Parameter {
            get {
                return ResourceManager.GetString("DIName_Parameter", resourceCulture);
            }
        }
        
        public static string DIName_Register {
            get {
                return ResourceManager.GetString("DIName_Register", resourceCulture);
            }
        }
        
        public static string DIName_RegisterBCD {
            get {
                return ResourceManager.GetString("DIName_RegisterBCD", resourceCulture);
            }
        }
        
        public static string DIName_SqlQuery {
            get {
                return ResourceManager.GetString("DIName_SqlQuery", resourceCulture);
            }
        }
        
        public static string DIName_String {
            get {
                return ResourceManager.GetString("DIName_String", resourceCulture);
            }
        }
        
        public static string DIName_StringConstant {
            get {
                return ResourceManager.GetString("DIName_StringConstant", resourceCulture);
            }
        }
        
        public static string DIName_System {
            get {
                return ResourceManager.GetString("DIName_System", resourceCulture);
            }
        }
        
        public static string DIName_TimeConstant {
            get {
                return ResourceManager.GetString("DIName_TimeConstant", resourceCulture);
            }
        }
        
        public static string DIName_Timer_Nano {
            get {
                return ResourceManager.GetString("DIName_Timer_Nano", resourceCulture);
            }
        }
        
        public static string DIName_Timer_LantaLor {
            get {
                return ResourceManager.GetString("DIName_Timer_LantaLor", resourceCulture);
            }
        }
        
        public static string DIName_TimerCounter {
            get {
                return ResourceManager.GetString("DIName_TimerCounter", resourceCulture);
            }
        }
        
        public static string DIName_TimerDone_Nano {
            get {
                return ResourceManager.GetString("DIName_TimerDone_Nano", resourceCulture);
            }
        }
        
        public static string DIName_TimerDone_LantaLor {
            get {
                return ResourceManager.GetString("DIName_TimerDone_LantaLor", resourceCulture);
            }
        }
        
        public static string DIName_TimerEnabled_Nano {
            get {
                return ResourceManager.GetString("DIName_TimerEnabled_Nano", resourceCulture);
            }
        }
        
        public static string DIName_TimerEnabled_LantaLor {
            get {
                return ResourceManager.GetString("DIName_TimerEnabled_LantaLor", resourceCulture);
            }
        }
        
        public static string DIName_TimerPreset_Nano {
            get {
                return ResourceManager.GetString("DIName_TimerPreset_Nano", resourceCulture);
            }
        }
        
        public static string DIName_TimerPreset_LantaLor {
            get {
                return ResourceManager.GetString("DIName_TimerPreset_LantaLor", resourceCulture);
            }
        }
        
        public static string DIPrefix_AnalogInput {
            get {
                return ResourceManager.GetString("DIPrefix_AnalogInput", resourceCulture);
            }
        }
        
        public static string DIPrefix_AnalogOutput {
            get {
                return ResourceManager.GetString("DIPrefix_AnalogOutput", resourceCulture);
            }
        }
        
        public static string DIPrefix_Array {
            get {
                return ResourceManager.GetString("DIPrefix_Array", resourceCulture);
            }
        }
        
        public static string DIPrefix_Axis {
            get {
                return ResourceManager.GetString("DIPrefix_Axis", resourceCulture);
            }
        }
        
        public static string DIPrefix_Byte {
            get {
                return ResourceManager.GetString("DIPrefix_Byte", resourceCulture);
            }
        }
        
        public static string DIPrefix_Comm {
            get {
                return ResourceManager.GetString("DIPrefix_Comm", resourceCulture);
            }
        }
        
        public static string DIPrefix_ComPort {
            get {
                return ResourceManager.GetString("DIPrefix_ComPort", resourceCulture);
            }
        }
        
        public static string DIPrefix_Counter {
            get {
                return ResourceManager.GetString("DIPrefix_Counter", resourceCulture);
            }
        }
        
        public static string DIPrefix_CurrentDate {
            get {
                return ResourceManager.GetString("DIPrefix_CurrentDate", resourceCulture);
            }
        }
        
        public static string DIPrefix_CurrentDOM {
            get {
                return ResourceManager.GetString("DIPrefix_CurrentDOM", resourceCulture);
            }
        }
        
        public static string DIPrefix_CurrentDOW {
            get {
                return ResourceManager.GetString("DIPrefix_CurrentDOW", resourceCulture);
            }
        }
        
        public static string DIPrefix_CurrentDOY {
            get {
                return ResourceManager.GetString("DIPrefix_CurrentDOY", resourceCulture);
            }
        }
        
        public static string DIPrefix_CurrentTime {
            get {
                return ResourceManager.GetString("DIPrefix_CurrentTime", resourceCulture);
            }
        }
        
        public static string DIPrefix_FKEY_Nano {
            get {
                return ResourceManager.GetString("DIPrefix_FKEY_Nano", resourceCulture);
            }
        }
        
        public static string DIPrefix_Flag {
            get {
                return ResourceManager.GetString("DIPrefix_Flag", resourceCulture);
            }
        }
        
        public static string DIPrefix_Float {
            get {
                return ResourceManager.GetString("DIPrefix_Float", resourceCulture);
            }
        }
        
        public static string DIPrefix_HSC {
            get {
                return ResourceManager.GetString("DIPrefix_HSC", resourceCulture);
            }
        }
        
        public static string DIPrefix_Input {
            get {
                return ResourceManager.GetString("DIPrefix_Input", resourceCulture);
            }
        }
        
        public static string DIPrefix_Local {
            get {
                return ResourceManager.GetString("DIPrefix_Local", resourceCulture);
            }
        }
        
        public static string DIPrefix_Messages {
            get {
                return ResourceManager.GetString("DIPrefix_Messages", resourceCulture);
            }
        }
        
        public static string DIPrefix_Null {
            get {
                return ResourceManager.GetString("DIPrefix_Null", resourceCulture);
            }
        }
        
        public static string DIPrefix_Number {
            get {
                return ResourceManager.GetString("DIPrefix_Number", resourceCulture);
            }
        }
        
        public static string DIPrefix_Output {
            get {
                return ResourceManager.GetString("DIPrefix_Output", resourceCulture);
            }
        }
        
        public static string DIPrefix_Parameter {
            get {
                return ResourceManager.GetString("DIPrefix_Parameter", resourceCulture);
            }
        }
        
        public static string DIPrefix_Register {
            get {
                return ResourceManager.GetString("DIPrefix_Register", resourceCulture);
            }
        }
        
        public static string DIPrefix_SqlQuery {
            get {
                return ResourceManager.GetString("DIPrefix_SqlQuery", resourceCulture);
            }
        }
        
        public static string DIPrefix_String {
            get {
                return ResourceManager.GetString("DIPrefix_String", resourceCulture);
            }
        }
        
        public static string DIPrefix_System {
            get {
                return ResourceManager.GetString("DIPrefix_System", resourceCulture);
            }
        }
        
        public static string DIPrefix_Timer {
            get {
                return ResourceManager.GetString("DIPrefix_Timer", resourceCulture);
            }
        }
        
        public static string DIPrefix_Timer_LantaLor {
            get {
                return ResourceManager.GetString("DIPrefix_Timer_LantaLor", resourceCulture);
            }
        }
        
        public static string DIPrefix_TimerCounter {
            get {
                return ResourceManager.GetString("DIPrefix_TimerCounter", resourceCulture);
            }
        }
        
        public static string DIPrefix_TimerDone {
            get {
                return ResourceManager.GetString("DIPrefix_TimerDone", resourceCulture);
            }
        }
        
        public static string DIPrefix_TimerEnable {
            get {
                return ResourceManager.GetString("DIPrefix_TimerEnable", resourceCulture);
            }
        }
        
        public static string DIPrefix_TimerPreset {
            get {
                return ResourceManager.GetString("DIPrefix_TimerPreset", resourceCulture);
            }
        }
        
        public static string DISubType_Unconfigured {
            get {
                return ResourceManager.GetString("DISubType_Unconfigured", resourceCulture);
            }
        }
        
        public static string DISubTypeName_Counter {
            get {
                return ResourceManager.GetString("DISubTypeName_Counter", resourceCulture);
            }
        }
        
        public static string DISubTypeName_Date {
            get {
                return ResourceManager.GetString("DISubTypeName_Date", resourceCulture);
            }
        }
        
        public static string DISubTypeName_DayOfWeek {
            get {
                return ResourceManager.GetString("DISubTypeName_DayOfWeek", resourceCulture);
            }
        }
        
        public static string DISubTypeName_Deleted {
            get {
                return ResourceManager.GetString("DISubTypeName_Deleted", resourceCulture);
            }
        }
        
        public static string DISubTypeName_HrsMinSec {
            get {
                return ResourceManager.GetString("DISubTypeName_HrsMinSec", resourceCulture);
            }
        }
        
        public static string DISubTypeName_Integer {
            get {
                return ResourceManager.GetString("DISubTypeName_Integer", resourceCulture);
            }
        }
        
        public static string DISubTypeName_MSec {
            get {
                return ResourceManager.GetString("DISubTypeName_MSec", resourceCulture);
            }
        }
        
        public static string DISubTypeName_None {
            get {
                return ResourceManager.GetString("DISubTypeName_None", resourceCulture);
            }
        }
        
        public static string DISubTypeName_Time {
            get {
                return ResourceManager.GetString("DISubTypeName_Time", resourceCulture);
            }
        }
        
        public static string Expression_And {
            get {
                return ResourceManager.GetString("Expression_And", resourceCulture);
            }
        }
        
        public static string Expression_Off {
            get {
                return ResourceManager.GetString("Expression_Off", resourceCulture);
            }
        }
        
        public static string Expression_On {
            get {
                return ResourceManager.GetString("Expression_On", resourceCulture);
            }
        }
        
        public static string Expression_Or {
            get {
                return ResourceManager.GetString("Expression_Or", resourceCulture);
            }
        }
    }
}
