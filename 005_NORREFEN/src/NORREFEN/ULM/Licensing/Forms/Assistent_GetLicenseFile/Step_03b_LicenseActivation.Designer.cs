using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    partial class Step_03b_LicenseActivation : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step_03b_LicenseActivation));
            this.label4 = new System.Windows.Forms.Label();
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelStep = new System.Windows.Forms.Label();
            this.labelConnection = new System.Windows.Forms.Label();
            this.labelCalendar = new System.Windows.Forms.Label();
            this.labelValidate = new System.Windows.Forms.Label();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.pictureBoxValidate = new System.Windows.Forms.PictureBox();
            this.pictureBoxCalendar = new System.Windows.Forms.PictureBox();
            this.pictureBoxConnection = new System.Windows.Forms.PictureBox();
            this.pictureBoxStep3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxStep2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxStep1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxCaption = new System.Windows.Forms.PictureBox();
            this.pictureBoxWaiting = new ULM.Licensing.Controls.Animation();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCalendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCaption)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // labelStep
            // 
            resources.ApplyResources(this.labelStep, "labelStep");
            this.labelStep.Name = "labelStep";
            // 
            // labelConnection
            // 
            resources.ApplyResources(this.labelConnection, "labelConnection");
            this.labelConnection.Name = "labelConnection";
            // 
            // labelCalendar
            // 
            resources.ApplyResources(this.labelCalendar, "labelCalendar");
            this.labelCalendar.Name = "labelCalendar";
            // 
            // labelValidate
            // 
            resources.ApplyResources(this.labelValidate, "labelValidate");
            this.labelValidate.Name = "labelValidate";
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // pictureBoxValidate
            // 
            this.pictureBoxValidate.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.certificate_gray;
            resources.ApplyResources(this.pictureBoxValidate, "pictureBoxValidate");
            this.pictureBoxValidate.Name = "pictureBoxValidate";
            this.pictureBoxValidate.TabStop = false;
            // 
            // pictureBoxCalendar
            // 
            this.pictureBoxCalendar.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.calendar_gray;
            resources.ApplyResources(this.pictureBoxCalendar, "pictureBoxCalendar");
            this.pictureBoxCalendar.Name = "pictureBoxCalendar";
            this.pictureBoxCalendar.TabStop = false;
            // 
            // pictureBoxConnection
            // 
            this.pictureBoxConnection.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.server_gray;
            resources.ApplyResources(this.pictureBoxConnection, "pictureBoxConnection");
            this.pictureBoxConnection.Name = "pictureBoxConnection";
            this.pictureBoxConnection.TabStop = false;
            // 
            // pictureBoxStep3
            // 
            this.pictureBoxStep3.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.step_3;
            resources.ApplyResources(this.pictureBoxStep3, "pictureBoxStep3");
            this.pictureBoxStep3.Name = "pictureBoxStep3";
            this.pictureBoxStep3.TabStop = false;
            // 
            // pictureBoxStep2
            // 
            this.pictureBoxStep2.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.step_2;
            resources.ApplyResources(this.pictureBoxStep2, "pictureBoxStep2");
            this.pictureBoxStep2.Name = "pictureBoxStep2";
            this.pictureBoxStep2.TabStop = false;
            // 
            // pictureBoxStep1
            // 
            this.pictureBoxStep1.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.step_1;
            resources.ApplyResources(this.pictureBoxStep1, "pictureBoxStep1");
            this.pictureBoxStep1.Name = "pictureBoxStep1";
            this.pictureBoxStep1.TabStop = false;
            // 
            // pictureBoxCaption
            // 
            this.pictureBoxCaption.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.certificate_refresh;
            resources.ApplyResources(this.pictureBoxCaption, "pictureBoxCaption");
            this.pictureBoxCaption.Name = "pictureBoxCaption";
            this.pictureBoxCaption.TabStop = false;
            // 
            // pictureBoxWaiting
            // 
            this.pictureBoxWaiting.Image = global::NORREFEN.ULM.Licensing.Properties.Resources._12_steps;
            this.pictureBoxWaiting.ImageWidth = 28;
            this.pictureBoxWaiting.Interval = 100;
            resources.ApplyResources(this.pictureBoxWaiting, "pictureBoxWaiting");
            this.pictureBoxWaiting.Name = "pictureBoxWaiting";
            // 
            // Step_03b_LicenseActivation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxWaiting);
            this.Controls.Add(this.labelValidate);
            this.Controls.Add(this.labelCalendar);
            this.Controls.Add(this.labelConnection);
            this.Controls.Add(this.pictureBoxValidate);
            this.Controls.Add(this.pictureBoxCalendar);
            this.Controls.Add(this.pictureBoxConnection);
            this.Controls.Add(this.pictureBoxStep3);
            this.Controls.Add(this.pictureBoxStep2);
            this.Controls.Add(this.pictureBoxStep1);
            this.Controls.Add(this.labelStep);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pictureBoxCaption);
            this.Controls.Add(this.labelCaption);
            this.Name = "Step_03b_LicenseActivation";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCalendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCaption)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Label label4;
        private PictureBox pictureBoxCaption;
        private Label labelCaption;
        private Label labelStep;
        private PictureBox pictureBoxStep1;
        private PictureBox pictureBoxStep2;
        private PictureBox pictureBoxStep3;
        private PictureBox pictureBoxCalendar;
        private PictureBox pictureBoxConnection;
        private PictureBox pictureBoxValidate;
        private Label labelConnection;
        private Label labelCalendar;
        private Label labelValidate;
        private BackgroundWorker backgroundWorker;
        private ULM.Licensing.Controls.Animation pictureBoxWaiting;
    }
}
