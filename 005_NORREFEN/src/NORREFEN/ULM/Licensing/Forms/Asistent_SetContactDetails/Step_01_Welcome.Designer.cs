namespace NORREFEN.ULM.Licensing.Forms.Asistent_SetContactDetails
{
    partial class Step_01_Welcome
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step_01_Welcome));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelConnection = new System.Windows.Forms.Label();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.pictureBoxConnection = new System.Windows.Forms.PictureBox();
            this.labelValidate = new System.Windows.Forms.Label();
            this.pictureBoxValidate = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelContact = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelHardwareInformation = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxConnectionWaiting = new NORREFEN.ULM.Licensing.Controls.Animation();
            this.pictureBoxValidateWaiting = new NORREFEN.ULM.Licensing.Controls.Animation();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelConnection
            // 
            resources.ApplyResources(this.labelConnection, "labelConnection");
            this.labelConnection.Name = "labelConnection";
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // pictureBoxConnection
            // 
            resources.ApplyResources(this.pictureBoxConnection, "pictureBoxConnection");
            this.pictureBoxConnection.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.server;
            this.pictureBoxConnection.Name = "pictureBoxConnection";
            this.pictureBoxConnection.TabStop = false;
            // 
            // labelValidate
            // 
            resources.ApplyResources(this.labelValidate, "labelValidate");
            this.labelValidate.Name = "labelValidate";
            // 
            // pictureBoxValidate
            // 
            resources.ApplyResources(this.pictureBoxValidate, "pictureBoxValidate");
            this.pictureBoxValidate.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.certificate;
            this.pictureBoxValidate.Name = "pictureBoxValidate";
            this.pictureBoxValidate.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.user_headset;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelContact
            // 
            resources.ApplyResources(this.labelContact, "labelContact");
            this.labelContact.Name = "labelContact";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelHardwareInformation
            // 
            resources.ApplyResources(this.labelHardwareInformation, "labelHardwareInformation");
            this.labelHardwareInformation.Name = "labelHardwareInformation";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.key_information;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBoxConnectionWaiting
            // 
            resources.ApplyResources(this.pictureBoxConnectionWaiting, "pictureBoxConnectionWaiting");
            this.pictureBoxConnectionWaiting.Image = global::NORREFEN.ULM.Licensing.Properties.Resources._12_steps;
            this.pictureBoxConnectionWaiting.ImageWidth = 28;
            this.pictureBoxConnectionWaiting.Interval = 100;
            this.pictureBoxConnectionWaiting.Name = "pictureBoxConnectionWaiting";
            // 
            // pictureBoxValidateWaiting
            // 
            resources.ApplyResources(this.pictureBoxValidateWaiting, "pictureBoxValidateWaiting");
            this.pictureBoxValidateWaiting.Image = global::NORREFEN.ULM.Licensing.Properties.Resources._12_steps;
            this.pictureBoxValidateWaiting.ImageWidth = 28;
            this.pictureBoxValidateWaiting.Interval = 100;
            this.pictureBoxValidateWaiting.Name = "pictureBoxValidateWaiting";
            // 
            // Step_01_Welcome
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxValidateWaiting);
            this.Controls.Add(this.pictureBoxConnectionWaiting);
            this.Controls.Add(this.labelHardwareInformation);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelContact);
            this.Controls.Add(this.labelValidate);
            this.Controls.Add(this.pictureBoxValidate);
            this.Controls.Add(this.labelConnection);
            this.Controls.Add(this.pictureBoxConnection);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Step_01_Welcome";
            this.Load += new System.EventHandler(this.Step_01_Welcome_Load);
            this.VisibleChanged += new System.EventHandler(this.Step_01_Welcome_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelConnection;
        private System.Windows.Forms.PictureBox pictureBoxConnection;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.Label labelValidate;
        private System.Windows.Forms.PictureBox pictureBoxValidate;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelContact;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelHardwareInformation;
        private System.Windows.Forms.PictureBox pictureBox2;
        private NORREFEN.ULM.Licensing.Controls.Animation pictureBoxConnectionWaiting;
        private NORREFEN.ULM.Licensing.Controls.Animation pictureBoxValidateWaiting;
    }
}
